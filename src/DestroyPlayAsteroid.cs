/*
 * Spins the menu asteroid slowly about its x axis. On any trigger contact except a
 * "Boundary"-tagged collider, it spawns the explosion at the other object's x and destroys both
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class DestroyPlayAsteroid : MonoBehaviour
{
    public GameObject explosion;
    
    void Start ()
    {
        rigidbody.angularVelocity = new Vector3(0.3f, 0, 0);
    }
    
    // Destroy when it hits something
    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Boundary")
            return;
        Vector3 newPos = transform.position;
        newPos.x = other.transform.position.x;
        
        Instantiate (explosion, newPos, transform.rotation);
        Destroy (other.gameObject);
        Destroy (gameObject);
    }
}
