/*
 * Runs a game session. It spawns waves of asteroids whose size and mix depend on a level derived
 * from the score, keeps the score and high score labels up to date, and starts the next wave once
 * DestroyByContact has reported enough passed hazards through PassedHazard. GameOver saves the
 * results to PlayerPrefs, may post the high score and unlock achievements, and sets a flag. Update
 * then runs FinishGame, which records the destroyed count and loads the gameOver scene after a
 * delay. The "lvl" preference it writes is what the movers and the player read.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameController : MonoBehaviour
{
    public GameObject astBasic;

    public GameObject astDiv;

    public GameObject fasteroid;

    /// <summary>
    /// Recomputed by every SpawnWave, so the inspector value is only a starting value.
    /// </summary>
    public int hazardCount;

    public float spawnWait;

    public float startWait;

    public float waveWait;

    public GUIText scoreText;

    public GUIText highScoreText;

    /// <summary>
    /// Counts down while not paused; initTimer keeps the starting value for each reset.
    /// </summary>
    public float timeToLvlUp;

    private int lvl;

    private float initTimer;

    /// <summary>
    /// Sum of the countsAs values reported for the current wave; compared with asteroidsInWave.
    /// </summary>
    private int passedHazards;

    private int asteroidsInWave;

    private bool gameOver;

    private bool restart;

    private int score;

    private int highScore;

    private int asteroidsDestroyed;

    private HighScoreLeaderboard highScoreLeaderboard;

    private Achievements achievements;

    private float proportion;

    /// <summary>
    /// Spawn indexes chosen for divided asteroids in the current wave, sorted and consumed in
    /// order.
    /// </summary>
    private UnityScript.Lang.Array type2Positions;

    private UnityScript.Lang.Array type3Positions;

    /// <summary>
    /// Set by FinishGame so the coroutine, started on every frame after game over, does its work
    /// only once.
    /// </summary>
    private bool finishing;

    public GameController()
    {
        this.type2Positions = new UnityScript.Lang.Array();
        this.type3Positions = new UnityScript.Lang.Array();
    }

    public virtual void Start()
    {
        if (PlayerPrefs.HasKey("High score"))
            this.highScore = PlayerPrefs.GetInt("High score");
        // The high score loaded from PlayerPrefs is shown, or 0 on the first run.
        this.highScoreText.text = RuntimeServices.op_Addition("High Score: ", this.highScore);
        this.scoreText.text = RuntimeServices.op_Addition("Score: ", this.score);
        this.highScoreLeaderboard = (HighScoreLeaderboard)this.GetComponent(typeof(HighScoreLeaderboard));
        this.achievements = (Achievements)this.GetComponent(typeof(Achievements));
        if (this.highScoreLeaderboard == null)
            Debug.Log("Cannot find 'HighScoreLeaderboard' script");
        // Camera pixel sizes are floats, so this is a true ratio, for example 1920 / 1080 ≈ 1.78;
        // it spreads fast asteroids sideways.
        this.proportion = UnityEngine.Camera.main.pixelHeight / UnityEngine.Camera.main.pixelWidth;
        this.UpdateScore();
        // The first wave is spawned during Start.
        this.SpawnWave();
        this.initTimer = this.timeToLvlUp;
    }

    public virtual void Update()
    {
        // Level up timer
        if (PlayerPrefs.GetInt("Pause") == 0)
            this.timeToLvlUp = this.timeToLvlUp - Time.deltaTime;
        // When the timer goes below zero it restarts and lvl goes up by one; SpawnWave later
        // overwrites lvl from the score.
        if (!(this.timeToLvlUp >= 0))
        {
            this.timeToLvlUp = this.initTimer;
            this.lvl++;
        }
        if (this.gameOver)
        {
            // Runs on every frame once gameOver is set; FinishGame guards itself with finishing.
            this.StartCoroutine("FinishGame");
        }
        // restart is set only by a SpawnWave call made after game over.
        if (this.restart)
            Application.LoadLevel("gameOver");
    }

    public virtual void SpawnWave()
    {
        int i;
        int j;
        object type2Position = null;
        object type3Position = null;
        // A wave that would start after game over loads the gameOver scene through Update instead.
        if (this.gameOver)
        {
            this.restart = true;
        }
        else
        {
            // Initialise the number of asteroids in this wave and raise the level
            this.asteroidsInWave = 0;
            // Integer division: score 0 gives level 1, and score 120 gives 170 / 50 = 3.
            this.lvl = (int)Mathf.Floor((this.score + 50) / 50);
            PlayerPrefs.SetInt("lvl", this.lvl);
            // Get the number of asteroids for this wave
            this.hazardCount = (int)(10 + Mathf.Floor(this.lvl / 7f));
            // Debug
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("hazard: ", this.hazardCount), " lvl: "), this.lvl), " hazard/4: "), Mathf.Floor(this.hazardCount / 5)));
            // Cleaning our arrays
            this.type2Positions.Clear();
            this.type3Positions.Clear();
            // Assign random positions for divided asteroids
            for (i = 1; !(i >= Mathf.Floor(this.hazardCount / 2f)) && this.lvl > 2; i++)
                this.type2Positions.Push(Mathf.Floor(UnityEngine.Random.Range(0, this.hazardCount * 0.3f)));
            // Assign random positions for fast asteroids
            for (j = 1; !(j >= Mathf.Floor(this.hazardCount / 4f)) && this.lvl > 10; j++)
                this.type3Positions.Push(Mathf.Floor(UnityEngine.Random.Range(2f, this.hazardCount * 0.7f)));
            // Priming divided asteroids to come into game
            if (this.type2Positions.length > 1)
            {
                // Ascending order lets Shift hand out the smallest index first, matching the
                // ascending s loop below.
                this.type2Positions.Sort();
                type2Position = this.type2Positions.Shift();
            }
            // Priming fast asteroids to come into game
            if (this.type3Positions.length > 0)
            {
                this.type3Positions.Sort();
                type3Position = this.type3Positions.Shift();
            }
            // For every asteroid to spawn
            for (int s = 0; s < this.hazardCount; s++)
            {
                float x = UnityEngine.Random.Range(0.1f, 0.9f);
                // Generate random spawn position
                Vector3 spawnPoint = new Vector3(x, 1.1f + s / 5f, 1f);
                Vector3 spawnPosition = UnityEngine.Camera.main.ViewportToWorldPoint(spawnPoint);
                // Flattened onto the y = 0 play plane.
                spawnPosition.y = 0;
                // Generate null rotation
                Quaternion spawnRotation = Quaternion.identity;
                // possibleDiv > 1 needs level 3 or more, the same threshold as the type 2 picks.
                int possibleDiv = this.lvl - 1;
                // Spawn divided asteroid
                if (possibleDiv > 1 && RuntimeServices.EqualityOperator(s, type2Position))
                {
                    UnityEngine.Object.Instantiate(this.astDiv, spawnPosition, spawnRotation);
                    possibleDiv--;
                    // Adds three to match the three that DestroyByContact reports for a divided
                    // asteroid that gets through.
                    this.asteroidsInWave = this.asteroidsInWave + 3;
                    // Skips duplicate picks equal to s. When the list runs out the last value
                    // stays, but it can no longer match because s only grows.
                    while (RuntimeServices.EqualityOperator(type2Position, s) && this.type2Positions.length > 0)
                    {
                        type2Position = this.type2Positions.Shift();
                    }
                    // Spawn basic asteroid
                }
                else
                {
                    UnityEngine.Object.Instantiate(this.astBasic, spawnPosition, spawnRotation);
                    this.asteroidsInWave++;
                }
                // A fast asteroid is spawned in addition to the regular asteroid at this index.
                if (possibleDiv >= 0 && RuntimeServices.EqualityOperator(s, type3Position))
                {
                    // The fast asteroid comes from one side or the other with equal chance: at s =
                    // 3 with proportion 1.78 it starts at x ≈ ±5.3, z = 7, and its yaw is 300 or
                    // 60 degrees.
                    if (!(UnityEngine.Random.value < 0.5f))
                    {
                        spawnRotation = Quaternion.Euler(new Vector3(0, 300, 0));
                        spawnPosition = new Vector3(-this.proportion * s, 0, s + 4);
                    }
                    else
                    {
                        spawnRotation = Quaternion.Euler(new Vector3(0, 60, 0));
                        spawnPosition = new Vector3(this.proportion * s, 0, s + 4);
                    }
                    UnityEngine.Object.Instantiate(this.fasteroid, spawnPosition, spawnRotation);
                    this.asteroidsInWave++;
                    while (RuntimeServices.EqualityOperator(type3Position, s) && this.type3Positions.length > 0)
                    {
                        type3Position = this.type3Positions.Shift();
                    }
                }
            }
        }
    }

    public virtual int GetLvl()
    {
        return this.lvl;
    }

    public virtual void AddScore(int addScore)
    {
        this.score += addScore;
        this.UpdateScore();
    }

    /// <summary>
    /// Once the reported amounts reach the wave total, the counter resets and the next wave spawns
    /// right away, from inside the collision callback.
    /// </summary>
    public virtual void PassedHazard(bool destroyed, int countsAs)
    {
        if (destroyed)
            this.asteroidsDestroyed++;
        this.passedHazards += countsAs;
        if (this.passedHazards >= this.asteroidsInWave)
        {
            this.passedHazards = 0;
            this.SpawnWave();
        }
    }

    public virtual void UpdateScore()
    {
        this.scoreText.text = RuntimeServices.op_Addition("Score: ", this.score);
        // Only the label changes here; the highScore field itself is updated in GameOver.
        if (this.score > this.highScore)
            this.highScoreText.text = RuntimeServices.op_Addition("High Score: ", this.score);
    }

    public virtual bool IsGameOver()
    {
        return this.gameOver;
    }

    /// <summary>
    /// Saves this game's results, and sets the "lvl" preference back to 0 before the next game.
    /// </summary>
    public virtual void GameOver()
    {
        PlayerPrefs.SetInt("Final Score", this.score);
        PlayerPrefs.SetInt("lvl", 0);
        // Saving stats
        int googleHighScore = 0;
        // Defaults to 0 when no posted score is stored, so the first high score made while logged
        // in is posted.
        if (PlayerPrefs.HasKey("GoogleHighScore"))
            googleHighScore = PlayerPrefs.GetInt("GoogleHighScore");
        if (this.score > this.highScore)
        {
            Debug.Log("Score > highscore");
            this.highScore = this.score;
            PlayerPrefs.SetInt("High score", this.score);
        }
        // If logged, publish the high score when it beats the one already posted
        // If logged, unlock achievements as they come
        if (PlayerPrefs.HasKey("Logged") && PlayerPrefs.GetInt("Logged") == 1)
        {
            // A post is made only if this high score beats the last value stored under
            // GoogleHighScore, which HighScoreLeaderboard stores when a post succeeds.
            if (this.highScore > googleHighScore && this.highScoreLeaderboard != null)
                this.highScoreLeaderboard.PostHighScore(this.highScore);
            // Achievements are only unlocked when the "Logged" preference is 1.
            this.UnlockAchievements();
        }
        // Ending level
        this.gameOver = true;
    }

    /// <summary>
    /// Adds this game's destroyed asteroids to the lifetime "DestAst" total, creating it when
    /// missing, then waits three seconds and loads the gameOver scene.
    /// </summary>
    public virtual IEnumerator FinishGame()
    {
        if (!this.finishing)
        {
            // Saving stats
            if (PlayerPrefs.HasKey("DestAst"))
            {
                int destAst = PlayerPrefs.GetInt("DestAst") + this.asteroidsDestroyed;
                PlayerPrefs.SetInt("DestAst", destAst);
            }
            else
                PlayerPrefs.SetInt("DestAst", this.asteroidsDestroyed);
            this.finishing = true;
            yield return new WaitForSeconds(3);
            Application.LoadLevel("gameOver");
        }
    }

    public virtual void UnlockAchievements()
    {
        // Each milestone is checked against this game's count, not the lifetime total, and is
        // skipped once its preference key exists.
        if (!PlayerPrefs.HasKey("Warming up") && this.asteroidsDestroyed >= 20)
        {
            this.achievements.UnlockWarmingUp();
        }
        if (!PlayerPrefs.HasKey("Getting started") && this.asteroidsDestroyed >= 50)
        {
            this.achievements.UnlockGettingStarted();
        }
        if (!PlayerPrefs.HasKey("Getting serious") && this.asteroidsDestroyed >= 200)
        {
            this.achievements.UnlockGettingSerious();
        }
        if (!PlayerPrefs.HasKey("We're talking") && this.asteroidsDestroyed >= 500)
        {
            this.achievements.UnlockWereTalking();
        }
        if (!PlayerPrefs.HasKey("Something else") && this.asteroidsDestroyed >= 1000)
        {
            this.achievements.UnlockSomethingElse();
        }
        if (this.asteroidsDestroyed > 0)
        {
            this.achievements.IncrementSpaceDuster(this.asteroidsDestroyed);
            this.achievements.IncrementSpaceSweeper(this.asteroidsDestroyed);
            this.achievements.IncrementSpaceJanitor(this.asteroidsDestroyed);
            // Integer division happens before rounding: 7 destroyed gives 7 / 2 = 3, and 7 / 5 = 1
            // below.
            this.achievements.IncrementSpaceShield((int)Mathf.Round(this.asteroidsDestroyed / 2));
            this.achievements.IncrementSpaceGuardian((int)Mathf.Round(this.asteroidsDestroyed / 5));
        }
    }

    public virtual void Main()
    {
    }
}
