/*
 * Fits the game background to the main camera's view on start. It takes a uniform scale from the
 * smaller of the view's x and z spans, then centres the background at a fixed height.
 */
using UnityEngine;

[System.Serializable]
public class InitGameBackground : MonoBehaviour
{

    void Start ()
    {
        // For resizing
        // http://answers.unity3d.com/questions/78034/full-screen-background-how-to-stretch-to-fill-the.html
        Vector3 scale = Camera.main.ViewportToWorldPoint(Vector3.one) - Camera.main.ViewportToWorldPoint(Vector3.zero);
        scale.x = Mathf.Abs(scale.x);
        scale.z = Mathf.Abs(scale.z);
        // The smaller span wins, so an x span of 6 and a z span of 10 give a scale of (6,6,6), and
        // the background fits the narrower axis.
        if (scale.x < scale.z)
            scale = new Vector3(scale.x, scale.x, scale.x);
        else
            scale = new Vector3(scale.z, scale.z, scale.z);
        transform.localScale = scale;

        Vector3 position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.5f));
        Vector3 lowerLeft = Camera.main.ViewportToWorldPoint(Vector3.zero);
        Vector3 upperRight = Camera.main.ViewportToWorldPoint(Vector3.one);
        Debug.Log(lowerLeft + " "+ upperRight);
        // The depth of the viewport is averaged from both corners, centring the background on
        // the screen.
        position.z = (lowerLeft.z + upperRight.z) / 2;
        position.y = -1.0f;
        transform.position = position;
    }
}
