/*
 * Handles collisions for a hazard. A trigger hit by anything but the boundary explodes the hazard
 * and the other object, and either ends the game (player) or adds score. Leaving the boundary
 * counts as an avoided hazard. Every outcome reports to GameController through HazardPass, so the
 * controller can tell when a wave is over. A hazard of type 2 also splits into two basic asteroids
 * when it is hit.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DestroyByContact : MonoBehaviour
{
    public GameObject explosion;

    public GameObject playerExplosion;

    public GameObject astBasic;

    public int destroyValue;

    public int avoidValue;

    public int type;

    private GameController gameController;

    public DestroyByContact()
    {
    }

    public virtual void Start()
    {
        // The controller is looked up by tag at start; every later call relies on this reference.
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
            this.gameController = (GameController)gameControllerObject.GetComponent(typeof(GameController));
        if (this.gameController == null)
            Debug.Log("Cannot find 'GameController' script");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The boundary trigger is handled in OnTriggerExit, so touching it here does nothing.
        if (other.tag == "Boundary")
            return;
        UnityEngine.Object.Instantiate(this.explosion, this.transform.position, this.transform.rotation);
        if (other.tag == "Player")
        {
            UnityEngine.Object.Instantiate(this.playerExplosion, other.transform.position, other.transform.rotation);
            // A hit on the player counts the hazard as passed but not destroyed, before the game
            // ends.
            this.HazardPass(false);
            this.gameController.GameOver();
        }
        else
            this.gameController.AddScore(this.destroyValue);
        // Only beam hits count as destroyed hazards for the stats and achievements.
        if (other.tag == "Beam")
            this.HazardPass(true);
        if (this.type == 2)
        {
            // Random yaw between -15 and +15 degrees: a Random.value of 0.75 gives 0.75 * 30 - 15
            // = 7.5 degrees.
            this.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.value * 30 - 15, 0);
            // The two pieces start 0.2 to the left and right of the parent and are turned 10
            // degrees apart in opposite directions, so they drift away from each other.
            GameObject leftAsteroid = (GameObject)UnityEngine.Object.Instantiate(this.astBasic, this.transform.position, this.transform.rotation);
            Vector3 leftPos = leftAsteroid.transform.position;
            leftPos.x = leftAsteroid.transform.position.x - 0.2f;
            leftAsteroid.transform.position = leftPos;
            leftAsteroid.transform.Rotate(0, 10, 0);
            GameObject rightAsteroid = (GameObject)UnityEngine.Object.Instantiate(this.astBasic, this.transform.position, this.transform.rotation);
            Vector3 rightPos = rightAsteroid.transform.position;
            rightPos.x = rightAsteroid.transform.position.x + 0.2f;
            rightAsteroid.transform.position = rightPos;
            rightAsteroid.transform.Rotate(0, -10, 0);
        }
        // Both objects are removed, including the player on a player hit.
        UnityEngine.Object.Destroy(other.gameObject);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Reports to GameController how much of the current wave this hazard accounts for.
    /// </summary>
    public virtual void HazardPass(bool destroyed)
    {
        if (destroyed)
        {
            // A destroyed hazard always counts as one, whatever its type.
            this.gameController.PassedHazard(destroyed, 1);
        }
        else
        {
            if (this.type == 0)
            {
                this.gameController.PassedHazard(destroyed, 1);
            }
            else if (this.type == 2)
            {
                // An unhit type 2 counts as three, the same amount SpawnWave adds to
                // asteroidsInWave for a divided asteroid.
                this.gameController.PassedHazard(destroyed, 3);
            }
            else if (this.type == 3)
            {
                this.gameController.PassedHazard(destroyed, 1);
            }
            else
            {
                Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Error in HazardPass (DestroyByContact.cs), asteroid type ", this.type), " not recognized"));
            }
        }
    }

    /// <summary>
    /// Leaving the boundary means the hazard was avoided; the avoid bonus is skipped once the game
    /// is over, but the hazard is still counted as passed.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Boundary")
        {
            if (!this.gameController.IsGameOver())
                this.gameController.AddScore(this.avoidValue);
            this.HazardPass(false);
        }
    }

    public virtual void Main()
    {
    }
}
