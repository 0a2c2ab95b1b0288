/*
 * Moves a basic asteroid toward its negative forward direction with a random tumble, a little
 * faster at higher levels read from the "lvl" preference. It subscribes to PauseGame.OnPause while
 * enabled and, on each event, reads the "Pause" preference to freeze or resume that motion.
 */
using System;
using UnityEngine;

[Serializable]
public class AsteroidMover : MonoBehaviour
{
    public float speed;

    public float tumble;

    public bool alreadyPaused;

    private Quaternion initialRotation;

    private Vector3 randomRotation;

    private GameController gameController;

    private int lvl;

    public AsteroidMover()
    {
    }

    public virtual void Start()
    {
        this.lvl = PlayerPrefs.GetInt("lvl");
        // lvl / 7 is integer division, so speed rises by 0.05 for every full seven levels: lvl 15
        // gives 15 / 7 = 2 and adds 0.1.
        this.speed += 0.05f * Mathf.Floor(this.lvl / 7);
        this.initialRotation = this.transform.rotation;
        // The asteroid travels along its negative forward axis, so the spawn rotation decides the
        // direction.
        this.rigidbody.velocity = this.transform.forward * -this.speed;
        this.randomRotation = UnityEngine.Random.insideUnitSphere * this.tumble;
        this.rigidbody.angularVelocity = this.randomRotation;
    }

    public virtual void OnEnable()
    {
        PauseGame.OnPause += new PauseGame.PauseAction(this.AsteroidPaused);
    }

    public virtual void OnDisable()
    {
        PauseGame.OnPause -= new PauseGame.PauseAction(this.AsteroidPaused);
    }

    public virtual void AsteroidPaused()
    {
        // A "Pause" value of 1 freezes the asteroid, and any other value resumes it with the speed
        // and tumble fixed in Start.
        if (PlayerPrefs.GetInt("Pause") == 1)
        {
            this.rigidbody.velocity = Vector3.zero;
            this.StopRotation();
        }
        else
        {
            this.rigidbody.velocity = this.transform.forward * -this.speed;
            this.RestartRotation();
        }
    }

    public virtual void RestartRotation()
    {
        this.rigidbody.angularVelocity = this.randomRotation;
    }

    public virtual void StopRotation()
    {
        this.rigidbody.angularVelocity = Vector3.zero;
        // Besides stopping the spin, this snaps the body back to the rotation captured in Start.
        this.rigidbody.rotation = this.initialRotation;
    }

    public virtual void Main()
    {
    }
}
