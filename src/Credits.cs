/*
 * Draws a single back button on the credits screen and, like the Escape key, leaves for a scene
 * chosen by the "Credits" preference.
 */
using System;
using UnityEngine;

[Serializable]
public class Credits : MonoBehaviour
{
    public Texture2D backIcon;

    private float w;

    private float h;

    public virtual void Awake()
    {
        // Screen size is divided by 5 as integers, so the layout works in fifths of the screen.
        this.w = Screen.width / 5;
        this.h = Screen.height / 5;
    }

    public virtual void OnGUI()
    {
        // A square button one fifth wide, in the middle column of the bottom row; a "Credits"
        // value of 1 returns to startMenu, and anything else, such as the 0 set by GameOverMenu,
        // returns to gameOver.
        if (GUI.Button(new Rect(this.w * 2, this.h * 4, this.w, this.w), this.backIcon))
            if (PlayerPrefs.GetInt("Credits") == 1)
                Application.LoadLevel("startMenu");
            else
                Application.LoadLevel("gameOver");
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            if (PlayerPrefs.GetInt("Credits") == 1)
                Application.LoadLevel("startMenu");
            else
                Application.LoadLevel("gameOver");
    }

    public virtual void Main()
    {
    }
}
