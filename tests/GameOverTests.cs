/*
 * Drives play to game over and checks what is kept in PlayerPrefs, what is posted to the
 * PlayGamesPlatform instance, which scene is loaded and what the GUI draws. Each test starts from
 * the state set up by Play. It then loads scenes and either feeds touches or calls GameController
 * directly. Results are read back from the scene, PlayerPrefs and the platform's scores and steps.
 * Buttons are reached by tapping the pixel positions listed above the class.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Game-over buttons, in pixels from the bottom left: Restart (240, 700), Leaderboards (560, 700),
    // Achievements (240, 432), Credits (560, 432).
    public class GameOverTests : Play
    {
        [Fact]
        public void AnAsteroidOnTheShipEndsTheGameAndPostsWhatWasEarned()
        {
            Load("startMenu");
            Load("game");
            GameController controller = Find<GameController>();
            // A finger at (400, 160) holds the ship still under the first wave, for up to 10
            // seconds or until IsGameOver reports true.
            Touching(400, 160, 10, controller.IsGameOver);
            Assert.Null(Named("Player"));
            Assert.Equal(1, Count("Player Explosion(Clone)"));
            // The score is read back from "Final Score", so the assertions hold whatever the run
            // earned.
            int score = PlayerPrefs.GetInt("Final Score");
            Assert.Equal("Score: " + score, Text("Score Text"));
            Assert.Equal(score, PlayerPrefs.GetInt("High score"));
            Assert.Equal(score, PlayGamesPlatform.Instance.scores[HighScoreLeaderboard.HighScoreId]);
            Assert.Equal(score, PlayerPrefs.GetInt("GoogleHighScore"));
            // The scene is still "game" after 2.9 seconds and is "gameOver" after 3.1, so the
            // switch falls between the two. By the first check the destroyed count has already
            // been posted as steps.
            Engine.Wait(2.9f);
            int destroyed = PlayerPrefs.GetInt("DestAst");
            Assert.True(destroyed > 0);
            Assert.Equal(destroyed, PlayGamesPlatform.Instance.steps[Achievements.SpaceDusterId]);
            Assert.Equal("game", Application.loadedLevelName);
            Engine.Wait(0.2f);
            Assert.Equal("gameOver", Application.loadedLevelName);
        }

        [Fact]
        public void GameOverPostsOnlyWhenSignedInAndAboveThePostedHighScore()
        {
            // The next sign-in is refused. The checks below show that the local high score is
            // still kept, while nothing is posted and "Warming up" is not set.
            PlayGamesPlatform.Instance.nextAnswer = false;
            Load("startMenu");
            Load("game");
            GameController controller = Find<GameController>();
            controller.AddScore(30);
            // Twenty passed hazards, the same number that later shows as 20 steps once signed in.
            for (int i = 0; i < 20; i++)
                controller.PassedHazard(true, 1);
            controller.GameOver();
            Assert.Equal(30, PlayerPrefs.GetInt("High score"));
            Assert.Empty(PlayGamesPlatform.Instance.scores);
            Assert.Empty(PlayGamesPlatform.Instance.steps);
            Assert.False(PlayerPrefs.HasKey("Warming up"));

            Load("startMenu");
            Load("game");
            // "GoogleHighScore" is 100, above the 40 scored. The score is therefore not posted,
            // while the one passed hazard still posts 1 step.
            PlayerPrefs.SetInt("GoogleHighScore", 100);
            controller = Find<GameController>();
            controller.AddScore(40);
            controller.PassedHazard(true, 1);
            controller.GameOver();
            Assert.Equal(40, PlayerPrefs.GetInt("High score"));
            Assert.Empty(PlayGamesPlatform.Instance.scores);
            Assert.Equal(1, PlayGamesPlatform.Instance.steps[Achievements.SpaceDusterId]);
        }

        [Fact]
        public void GameOverScreenShowsTheScoresAndItsButtons()
        {
            PlayerPrefs.SetInt("Final Score", 30);
            PlayerPrefs.SetInt("High score", 50);
            Load("gameOver");
            Assert.Equal("Score: 30", Text("Score Text"));
            Assert.Equal("High Score: 50", Text("High Score Text"));
            // Entries follow the draw order of one frame. The last one is the tooltip label, empty
            // because no finger is on a button.
            Assert.Equal(new[] { "button Restart", "button Leaderboards", "button Achievements", "button Credits", "label " }, Engine.drawn);
            Tap(240, 700);
            Assert.Equal("game", Application.loadedLevelName);
            Load("gameOver");
            // A frame with no finger and the Escape key leads back to the start menu.
            Engine.Step(null, KeyCode.Escape);
            Assert.Equal("startMenu", Application.loadedLevelName);
        }

        [Fact]
        public void LeaderboardAndAchievementsShowWhatWasPostedAndUnlockedFromBothScreens()
        {
            Load("startMenu");
            Load("game");
            GameController controller = Find<GameController>();
            controller.AddScore(40);
            for (int i = 0; i < 20; i++)
                controller.PassedHazard(true, 1);
            // Waits up to 20 seconds for the switch. The extra Step runs the game-over screen's
            // first frame before its buttons are tapped.
            Assert.True(Until(() => Application.loadedLevelName == "gameOver", 20));
            Engine.Step();
            // This is the line the platform prints for a posted score, for example "[leaderboard
            // id] 40".
            string posted = "[leaderboard " + HighScoreLeaderboard.HighScoreId + "] " + PlayerPrefs.GetInt("High score");
            // Leaderboards at (560, 700), then Achievements at (240, 432). Printed catches what
            // both print to the console.
            string shown = Printed(() => { Tap(560, 700); Tap(240, 432); });
            Assert.Contains(posted, shown);
            Assert.Contains(Achievements.WarmingUpId + ": unlocked", shown);
            Assert.Contains(Achievements.SpaceDusterId + ": 20 steps", shown);
            Assert.True(PlayerPrefs.HasKey("Warming up"));
            Assert.False(PlayerPrefs.HasKey("Getting started"));

            // Back to the start menu, where Leaderboards is at (560, 432). The same posted score
            // and unlocked achievement must show there too.
            Engine.Step(null, KeyCode.Escape);
            Engine.Step();
            shown = Printed(() => { Tap(560, 432); Tap(240, 432); });
            Assert.Contains(posted, shown);
            Assert.Contains(Achievements.WarmingUpId + ": unlocked", shown);
        }

        [Fact]
        public void OneSoundtrackPlaysThroughEverySceneChange()
        {
            Load("startMenu");
            SoundtrackSingleton soundtrack = Find<SoundtrackSingleton>();
            // The first tap opens the credits. The second hits the back button, which sits at the
            // same pixel, and returns to the menu.
            Tap(400, 176);
            Tap(400, 176);
            Engine.Step();
            Assert.Equal("startMenu", Application.loadedLevelName);
            // After two scene changes exactly one object carries the soundtrack: the same
            // instance, still playing.
            Assert.Single(Engine.scene, o => o.GetComponent<SoundtrackSingleton>() != null);
            Assert.Same(soundtrack, Find<SoundtrackSingleton>());
            Assert.True(soundtrack.audio.isPlaying);
        }

        [Fact]
        public void BackgroundsBoundaryAndShipFitTheScreen()
        {
            Load("game");
            Assert.Equal("(16.0, 16.0, 16.0)", Named("Background").transform.localScale.ToString());
            Assert.Equal("(0.0, -1.0, 0.0)", Named("Background").transform.position.ToString());
            Assert.Equal("(10.0, 10.0, 10.0)", Named("Stars").transform.localScale.ToString());
            Assert.Equal("(0.0, -1.0, 0.0)", Named("Stars").transform.position.ToString());
            Assert.Equal("(30.0, 1.0, 16.0)", Named("Boundary").transform.localScale.ToString());
            Assert.Equal("(3.2, 3.2, 3.2)", Named("Player").transform.localScale.ToString());
            Boundary boundary = Find<PlayerController>().boundary;
            // Rounding to four places keeps float noise from the screen-based sizing out of the
            // comparison. The ship may move from -4 to 4 across and from -4 to 8 up the screen.
            Assert.Equal(new[] { -4.0, 4, -4, 8 }, new[] { boundary.xMin, boundary.xMax, boundary.zMin, boundary.zMax }.Select(v => Math.Round(v, 4)));
            Load("startMenu");
            Assert.Equal("(10.0, 10.0, 10.0)", Named("Background").transform.localScale.ToString());
        }
    }
}
