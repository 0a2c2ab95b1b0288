/*
 * Covers the start menu: sign-in, the two button layouts, the tooltip label, the play asteroid
 * that starts a game, the back key and the credits reached from both menus. Each test loads
 * "startMenu" or "gameOver" on a fresh engine and acts through taps, touch phases or the Escape
 * key.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Menu buttons, in pixels from the bottom left: Credits (400, 176); Leaderboards, or Credits in the
    // login layout (560, 432); Achievements, or Login (240, 432). The play asteroid is at (400, 480).
    public class MenuTests : Play
    {
        [Fact]
        public void MenuSignsInAndShowsItsButtonsWithTheTooltipUnderTheFinger()
        {
            Load("startMenu");
            Assert.Equal(1, PlayerPrefs.GetInt("Logged"));
            Assert.Equal(new[] { "button Credits", "button Leaderboards", "button Achievements", "label " }, Engine.drawn);
            // A Began touch inside Leaderboards presses nothing, but GUI.Button still sets the
            // tooltip, so the label shows it. The button flips y with Screen.height - y, because
            // rects count from the top.
            Engine.Step(new Touch { position = new Vector3(560, 432, 0), phase = TouchPhase.Began });
            Assert.Equal("label Leaderboards", Engine.drawn[3]);
        }

        [Fact]
        public void RefusedSignInShowsTheLoginLayoutAndLoginSignsIn()
        {
            // A refused first sign-in leaves "Logged" at 0 and draws the login layout.
            PlayGamesPlatform.Instance.nextAnswer = false;
            Load("startMenu");
            Assert.Equal(0, PlayerPrefs.GetInt("Logged"));
            Assert.Equal(new[] { "button Login to Google Play Games", "button Credits", "label " }, Engine.drawn);
            Tap(240, 432);
            // The Step lets the sign-in from the Login tap show in the next frame's buttons.
            Engine.Step();
            Assert.Equal(1, PlayerPrefs.GetInt("Logged"));
            Assert.True(PlayGamesPlatform.Instance.signedIn);
            Assert.Equal("button Leaderboards", Engine.drawn[1]);
        }

        [Fact]
        public void TapOnThePlayAsteroidFiresThereAndTheCameraMovesIntoTheGame()
        {
            Load("startMenu");
            GameObject camera = Named("Main Camera");
            // A tap 40 pixels right of the asteroid's centre gives 40 / 800 × 10 = 0.5 world
            // units, the x of the explosion.
            Tap(440, 480);
            // A second tap during the start delay fires nothing more.
            Tap(360, 480);
            Assert.True(Until(() => Named("Explosion(Clone)") != null, 1));
            Assert.Equal(0.5f, Named("Explosion(Clone)").transform.position.x, 3);
            // The game scene loads within 4 seconds of the tap but not in the first second, with
            // the camera moved down to z -4 or lower.
            Engine.Wait(1);
            Assert.Equal("startMenu", Application.loadedLevelName);
            Assert.True(Until(() => Application.loadedLevelName == "game", 3));
            Assert.True(camera.transform.position.z <= -4);
        }

        [Fact]
        public void ATouchThatBeginsOffThePlayAsteroidStartsNothing()
        {
            Load("startMenu");
            // A touch that begins off the asteroid and ends on it starts nothing, even after 4
            // seconds.
            Engine.Step(new Touch { position = new Vector3(100, 700, 0), phase = TouchPhase.Began });
            Engine.Step(new Touch { position = new Vector3(400, 480, 0), phase = TouchPhase.Ended });
            Engine.Wait(4);
            Assert.Equal("startMenu", Application.loadedLevelName);
            Assert.NotNull(Named("Play Asteroid"));
            // The next touch is judged afresh.
            Tap(400, 480);
            Assert.True(Until(() => Application.loadedLevelName == "game", 4));
        }

        [Fact]
        public void BackInTheStartMenuQuits()
        {
            Load("startMenu");
            Engine.Step(null, KeyCode.Escape);
            Assert.True(Engine.quit);
        }

        [Fact]
        public void CreditsFromTheMenuGoBackToTheMenu()
        {
            Load("startMenu");
            Tap(400, 176);
            Engine.Step();
            Assert.Equal("credits", Application.loadedLevelName);
            // The credits screen draws only its back button, at the same pixel as the menu's
            // Credits button.
            Assert.Equal(new[] { "button back" }, Engine.drawn);
            Tap(400, 176);
            Assert.Equal("startMenu", Application.loadedLevelName);
        }

        [Fact]
        public void CreditsFromGameOverGoBackThereByTheBackKey()
        {
            Load("gameOver");
            Tap(560, 432);
            Assert.Equal("credits", Application.loadedLevelName);
            Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
            Engine.Step(null, KeyCode.Escape);
            Assert.Equal("gameOver", Application.loadedLevelName);
        }
    }
}
