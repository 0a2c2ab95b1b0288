// Sign-in to Google Play Games

using UnityEngine;
using GooglePlayGames;

[System.Serializable]
public class SocialInterface : MonoBehaviour
{
    void Start()
    {
        SignIn();
    }

    /// <summary>
    /// "Logged" stores the answer: 1 signed in, 0 not.
    /// </summary>
    public void SignIn()
    {
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            PlayerPrefs.SetInt("Logged", success ? 1 : 0);
            Debug.Log(success ? "Signed in to Google Play Games" : "Not signed in to Google Play Games");
        });
    }
}
