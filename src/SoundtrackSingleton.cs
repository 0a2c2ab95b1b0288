/*
 * Keeps one soundtrack object alive across scene loads: the first instance to wake is stored and
 * marked to persist, and any later copy destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundtrackSingleton : MonoBehaviour
{
    [NonSerialized]
    private static SoundtrackSingleton instance;

    public SoundtrackSingleton()
    {
    }

    public static SoundtrackSingleton GetInstance()
    {
        return instance;
    }

    public virtual void Awake()
    {
        // A copy that arrives with a scene reload finds the stored instance and removes its own
        // GameObject, so only one soundtrack plays.
        if (instance != null && instance != this)
            UnityEngine.Object.Destroy(this.gameObject);
        else
        {
            instance = this;
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
