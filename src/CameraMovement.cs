// Move the camera

using UnityEngine;

[System.Serializable]
public class CameraMovement : MonoBehaviour
{
    private bool move;
    
    public CameraMovement ()
    {}

    void Update ()
    {
        if (move)
        {
            // Checked only after MoveCamera sets move; once z reaches -4 or below, the body stops
            // and the "game" scene loads.
            if (transform.position.z <= -4) // -4 = end point
            {
                rigidbody.velocity = Vector3.zero;
                Debug.Log ("Loading game");
                Application.LoadLevel ("game");
            }
        }
    }

    public void MoveCamera ()
    {
        move = true;
        // Moves opposite local up at 2 units per second.
        rigidbody.velocity = transform.up * -2;
    }
}
