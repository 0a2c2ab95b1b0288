/*
 * Gives a body a random spin of magnitude up to tumble at start, and can stop the spin and later
 * resume the same spin.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomRotator : MonoBehaviour
{
    public float tumble;

    private Vector3 randomRotation;

    public RandomRotator()
    {
    }

    public virtual void Start()
    {
        this.randomRotation = UnityEngine.Random.insideUnitSphere * this.tumble;
        this.rigidbody.angularVelocity = this.randomRotation;
    }

    public virtual void RestartRotation()
    {
        // Resumes the spin picked in Start, not a new random one.
        this.rigidbody.angularVelocity = this.randomRotation;
    }

    public virtual void StopRotation()
    {
        // Unlike AsteroidMover.StopRotation, this leaves the current orientation as it is.
        this.rigidbody.angularVelocity = Vector3.zero;
    }

    public virtual void Main()
    {
    }
}
