/*
 * Scales the background into a square of the larger visible world extent, so it covers the whole
 * view, and centres it under the camera at y = -1, below the play plane.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameBackground : MonoBehaviour
{
    public InGameBackground()
    {
    }

    public virtual void Start()
    {
        // World size of the visible area, from the difference between the far viewport corners.
        Vector3 scale = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.one) - UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.zero);
        scale.x = Mathf.Abs(scale.x);
        scale.z = Mathf.Abs(scale.z);
        // Taking the larger of the x and z extents keeps the background at least as large as the
        // view in both directions.
        if (scale.x < scale.z)
            scale = new Vector3(scale.z, scale.z, scale.z);
        else
            scale = new Vector3(scale.x, scale.x, scale.x);
        this.transform.localScale = scale;
        Vector3 position = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.5f));
        position.y = -1f;
        this.transform.position = position;
    }

    public virtual void Main()
    {
    }
}
