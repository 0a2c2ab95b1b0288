/*
 * Shows the game over screen. It reads the final and high scores that GameController saved in
 * PlayerPrefs, and draws four icon buttons (restart, leaderboards, achievements, credits) with a
 * shared tooltip label. Escape goes back to the start menu.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameOverMenu : MonoBehaviour
{
    private HighScoreLeaderboard highScoreLeaderboard;

    private Achievements achievements;

    private float w;

    private float h;

    private int score;

    public GUIText highScoreText;

    public GUIText scoreText;

    public Texture2D achievementsIcon;

    public Texture2D leaderboardsIcon;

    public Texture2D creditsIcon;

    public Texture2D restartIcon;

    public GUIStyle tooltipStyle;

    public virtual void Awake()
    {
        // Layout unit of one fifth of the screen, computed with integer division as in the credits
        // screen.
        this.w = Screen.width / 5;
        this.h = Screen.height / 5;
    }

    public virtual void Start()
    {
        // Load score and highscore from PlayerPrefs
        this.score = PlayerPrefs.GetInt("Final Score");
        this.highScoreText.text = RuntimeServices.op_Addition("High Score: ", PlayerPrefs.GetInt("High score"));
        this.scoreText.text = RuntimeServices.op_Addition("Score: ", this.score);
        // Both services are looked up on this same GameObject; a missing one is only logged.
        this.highScoreLeaderboard = (HighScoreLeaderboard)this.GetComponent(typeof(HighScoreLeaderboard));
        if (this.highScoreLeaderboard == null)
            Debug.Log("Cannot find 'HighScoreLeaderboard' script");
        this.achievements = (Achievements)this.GetComponent(typeof(Achievements));
        if (this.achievements == null)
            Debug.Log("Cannot find 'Achievements' script");
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("startMenu");
    }

    public virtual void OnGUI()
    {
        // The buttons form a 2 by 2 grid of squares one fifth wide, in columns 1 and 3 and rows 2
        // and 3; each GUIContent also carries the tooltip text.
        if (GUI.Button(new Rect(this.w, this.h * 2, this.w, this.w), new GUIContent(this.restartIcon, "Restart")))
            Application.LoadLevel("game");
        if (GUI.Button(new Rect(this.w * 3, this.h * 2, this.w, this.w), new GUIContent(this.leaderboardsIcon, "Leaderboards")))
            this.highScoreLeaderboard.ShowHighScoreLeaderboard();
        if (GUI.Button(new Rect(this.w, this.h * 3, this.w, this.w), new GUIContent(this.achievementsIcon, "Achievements")))
            this.achievements.ShowAchievements();
        if (GUI.Button(new Rect(this.w * 3, this.h * 3, this.w, this.w), new GUIContent(this.creditsIcon, "Credits")))
        {
            // Setting 0 makes the credits back button return here instead of to the start menu.
            PlayerPrefs.SetInt("Credits", 0);
            Application.LoadLevel("credits");
        }

        // GUI.tooltip holds the text of the button under the pointer; the zero-size rect is
        // anchored at the middle of the bottom edge, so tooltipStyle decides how it is drawn.
        GUI.Label(new Rect(this.w * 2.5f, this.h * 5, 0, 0), GUI.tooltip, this.tooltipStyle);
    }

    public virtual void Main()
    {
    }
}
