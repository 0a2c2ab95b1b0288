// Pause button of the game scene

using UnityEngine;

[System.Serializable]
public class PauseGame : MonoBehaviour
{
    public delegate void PauseAction();
    public static event PauseAction OnPause;

    public Texture2D pauseIcon;

    // Pixel size
    private float w; // w = Screen.width / 5

    void Awake()
    {
        w = Screen.width / 5;
    }

    void Start()
    {
        // A new game starts unpaused.
        PlayerPrefs.SetInt("Pause", 0);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(w*4, 0, w, w), new GUIContent(pauseIcon, "Pause")))
        {
            // The handlers read the pref, so it is written before OnPause is raised.
            PlayerPrefs.SetInt("Pause", PlayerPrefs.GetInt("Pause") == 1 ? 0 : 1);
            if (OnPause != null)
                OnPause();
        }
    }
}
