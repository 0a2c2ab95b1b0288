/*
 * Fires a beam straight along its negative forward axis at a speed that grows with the stored
 * level, and stops or restarts it whenever PauseGame raises OnPause.
 */
using System;
using UnityEngine;

[Serializable]
public class BeamMover : MonoBehaviour
{
    public float speed;

    private GameController gameController;

    private int lvl;

    public BeamMover()
    {
    }

    public virtual void Start()
    {
        this.lvl = PlayerPrefs.GetInt("lvl");
        // Integer division again: lvl 14 gives 14 / 7 = 2, so speed rises by 0.14.
        this.speed += 0.07f * Mathf.Floor(this.lvl / 7);
        this.rigidbody.velocity = this.transform.forward * -this.speed;
    }

    public virtual void OnEnable()
    {
        PauseGame.OnPause += new PauseGame.PauseAction(this.BeamPaused);
    }

    public virtual void OnDisable()
    {
        PauseGame.OnPause -= new PauseGame.PauseAction(this.BeamPaused);
    }

    public virtual void BeamPaused()
    {
        // Here 0 means running, and every other "Pause" value stops the beam.
        if (PlayerPrefs.GetInt("Pause") == 0)
            this.rigidbody.velocity = this.transform.forward * -this.speed;
        else
            this.rigidbody.velocity = Vector3.zero;
    }

    public virtual void Main()
    {
    }
}
