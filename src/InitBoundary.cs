/*
 * Sizes the boundary trigger to three screen widths and one screen height of world space, centred
 * on the view at y = 0, and destroys every non-player object that leaves it.
 */
using System;
using UnityEngine;

[Serializable]
public class InitBoundary : MonoBehaviour
{
    public InitBoundary()
    {
    }

    public virtual void Start()
    {
        Vector3 scale = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.one) - UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.zero);
        // Only x is tripled; z stays one screen deep, and y is fixed at 1.
        scale.x = Mathf.Abs(scale.x * 3);
        scale.z = Mathf.Abs(scale.z);
        scale.y = 1f;
        this.transform.localScale = scale;
        Vector3 position = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.5f));
        position.y = 0;
        this.transform.position = position;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Anything but the player is removed once it exits; DestroyByContact on a hazard also
        // counts that exit as a passed hazard.
        if (other.tag != "Player")
            UnityEngine.Object.Destroy(other.gameObject);
    }

    public virtual void Main()
    {
    }
}
