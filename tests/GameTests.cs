/*
 * Plays the game scene and checks waves, levels, the split and fast asteroids, ship movement and
 * firing, scoring and pause. Hazards recounts the tagged objects on each call. GameAt sets the
 * score before the first frame, so the first wave is built at that score's level. Pixel positions
 * assume the layout described above the class.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The ship starts at (0, 0, -4.8), pixel (400, 256); a finger at (400, 160) holds it still. The
    // pause button is at (720, 1200).
    public class GameTests : Play
    {
        static List<GameObject> Hazards() => Engine.scene.FindAll(o => o.tag == "Hazard");

        /// <summary>A game whose first wave comes at the level of that score.</summary>
        static GameController GameAt(int score)
        {
            // The score is added before the first Step, since that frame spawns the first wave.
            Engine.Load("game");
            GameController controller = Find<GameController>();
            controller.AddScore(score);
            Engine.Step();
            return controller;
        }

        [Fact]
        public void AWaveOfTenAboveTheScreenThenTheNextAtTheScoresLevel()
        {
            Load("game");
            GameController controller = Find<GameController>();
            // The first wave has ten hazards, all above z 8, the top of the ship's boundary.
            Assert.Equal(10, Hazards().Count);
            Assert.All(Hazards(), hazard => Assert.True(hazard.transform.position.z > 8));
            Assert.Equal(1, PlayerPrefs.GetInt("lvl"));
            controller.AddScore(100);
            // Nine passes leave the count at 10. The tenth brings the next wave, at level 3 for a
            // score of 100, taking the count to 20.
            for (int i = 0; i < 9; i++)
                controller.PassedHazard(true, 1);
            Assert.Equal(10, Hazards().Count);
            controller.PassedHazard(true, 1);
            Assert.Equal(3, PlayerPrefs.GetInt("lvl"));
            Assert.Equal(20, Hazards().Count);
        }

        [Fact]
        public void ASplitAsteroidCountsThreeTowardItsWave()
        {
            GameController controller = GameAt(100);
            // Each split asteroid weighs three, so the wave needs 10 + 2 × splits passes. For
            // example, 2 splits need 14. Every pass but the last leaves the count unchanged, and
            // the last spawns an equal wave, doubling it.
            int weight = 10 + 2 * Count("Split Asteroid(Clone)"), spawned = Hazards().Count;
            for (int i = 1; i < weight; i++)
                controller.PassedHazard(false, 1);
            Assert.Equal(spawned, Hazards().Count);
            controller.PassedHazard(false, 1);
            Assert.Equal(spawned * 2, Hazards().Count);
        }

        [Fact]
        public void SplitAsteroidsFromLevelThreeAndFastOnesInLargerWavesFromLevelEleven()
        {
            Load("game");
            GameController controller = Find<GameController>();
            controller.AddScore(50);
            // Total score 50 gives no split asteroids. 450 reaches level 10 with splits but no
            // fast ones. 500 adds fast ones and makes the wave 11 hazards.
            controller.PassedHazard(false, 1000);
            Assert.Equal(0, Count("Split Asteroid(Clone)"));
            controller.AddScore(400);
            controller.PassedHazard(false, 1000);
            Assert.Equal(10, controller.GetLvl());
            Assert.NotEqual(0, Count("Split Asteroid(Clone)"));
            Assert.Equal(0, Count("Fast Asteroid(Clone)"));
            controller.AddScore(50);
            controller.PassedHazard(false, 1000);
            Assert.NotEqual(0, Count("Fast Asteroid(Clone)"));
            Assert.Equal(11, controller.hazardCount);
        }

        [Fact]
        public void TheLevelTimerRaisesTheLevel()
        {
            Engine.Load("game");
            GameController controller = Find<GameController>();
            // With the timer at 1 second, the level is still 1 after 0.9 seconds and 2 after 1.1.
            controller.timeToLvlUp = 1;
            Engine.Wait(0.9f);
            Assert.Equal(1, controller.GetLvl());
            Engine.Wait(0.2f);
            Assert.Equal(2, controller.GetLvl());
        }

        [Fact]
        public void TheShipFollowsTheFingerTiltingInsideItsBoundaryAndFires()
        {
            Load("game");
            GameObject ship = Named("Player");
            // About 20 frames held still fire two beams.
            Touching(400, 160, 0.4f);
            Assert.Equal(2, Count("Beam(Clone)"));
            Touching(600, 400, 0.1f);
            Assert.True(ship.transform.up.x > 0);
            // 7.5% of the screen above (600, 400) is (2.5, -1.8) in the world; the dead zone is 0.24 around it.
            Touching(600, 400, 1);
            Vector3 arrived = ship.transform.position;
            Assert.InRange(arrived.x, 2.26f, 2.74f);
            Assert.InRange(arrived.z, -2.04f, -1.56f);
            Touching(600, 400, 0.2f);
            Assert.Equal(arrived, ship.transform.position);
            // The top right corner lies outside the boundary, so the ship stops near its corner at
            // (4, 8).
            Touching(800, 1280, 2);
            Assert.InRange(ship.transform.position.x, 3.8f, 4.2f);
            Assert.InRange(ship.transform.position.z, 7.8f, 8.2f);
        }

        [Fact]
        public void TheShipFiresFasterEverySevenLevelsDownToTheFloor()
        {
            Load("game");
            PlayerController ship = Find<PlayerController>();
            // Level 1 gives 0.23, level 8 gives 0.21 and level 100 reaches the 0.15 floor. The
            // Step and the Wait let the ship read the new "lvl".
            Assert.Equal(0.23f, ship.fireRate, 4);
            PlayerPrefs.SetInt("lvl", 8);
            Engine.Step();
            Assert.Equal(0.21f, ship.fireRate, 4);
            PlayerPrefs.SetInt("lvl", 100);
            Engine.Wait(1);
            Assert.Equal(0.15f, ship.fireRate, 4);
        }

        [Fact]
        public void AsteroidsAndBeamsMoveAtTheirLevelsSpeedWithTheirHeadingAndSpin()
        {
            // At the level for a score of 650, a plain asteroid falls straight at 5.1. Its spin is
            // nonzero but at most 1 in squared length.
            GameAt(650);
            Engine.Step();
            Vector3 velocity = Named("Asteroid(Clone)").rigidbody.velocity;
            Assert.Equal(0, velocity.x);
            Assert.Equal(-5.1f, velocity.z, 4);
            GameObject asteroid = Named("Asteroid(Clone)");
            Vector3 spin = asteroid.rigidbody.angularVelocity;
            Assert.InRange(Vector3.Dot(spin, spin), 1e-6f, 1);
            GameObject fast = Named("Fast Asteroid(Clone)");
            velocity = fast.rigidbody.velocity;
            // A fast asteroid heads down and toward the middle, because its x velocity has the
            // opposite sign of its x position. Its speed is 9.1.
            Assert.True(velocity.z < 0 && velocity.x * fast.transform.position.x < 0);
            Assert.Equal(9.1f, (float)System.Math.Sqrt(Vector3.Dot(velocity, velocity)), 3);
            Touching(400, 160, 0.1f);
            Assert.Equal(20.14f, Named("Beam(Clone)").rigidbody.velocity.z, 4);
            Load("gameOver");
            // The asteroid on the game-over screen spins as well.
            Assert.NotEqual(Vector3.zero, Named("Asteroid").rigidbody.angularVelocity);
        }

        [Fact]
        public void ABeamDestroysAnAsteroidForItsValue()
        {
            Load("game");
            GameObject asteroid = Hazards()[0];
            // The view is 10 world units across 800 pixels. An asteroid at x 2 gives (0.2 + 0.5) ×
            // 800 = 560, putting the ship beneath it.
            float x = (asteroid.transform.position.x / 10 + 0.5f) * 800;
            // A destroyed object compares equal to null, yet its last position can still be read,
            // as the next test shows.
            Touching(x, 160, 2, () => asteroid == null);
            Assert.True(asteroid == null);
            Assert.Equal("Score: 10", Text("Score Text"));
            Assert.Equal(1, Count("Explosion(Clone)"));
        }

        [Fact]
        public void AnAsteroidThatLeavesTheBottomScoresItsValueAndGoes()
        {
            Load("game");
            GameObject asteroid = Hazards()[0];
            // The ship keeps to the far right, out of the asteroid's way.
            Touching(800, 160, 6, () => asteroid == null);
            Assert.True(asteroid == null);
            Assert.True(asteroid.transform.position.z < -8);
            // An asteroid that leaves scores 2, while a hit scores 10.
            Assert.Equal("Score: 2", Text("Score Text"));
        }

        [Fact]
        public void ASplitAsteroidBreaksInTwoWhenHit()
        {
            GameAt(100);
            GameObject split = Named("Split Asteroid(Clone)");
            PlayerController ship = Find<PlayerController>();
            int asteroids = Count("Asteroid(Clone)");
            // The beam is created right on the split asteroid, so it hits on the next Step with no
            // aiming.
            Object.Instantiate(ship.shot, split.transform.position, ship.shotSpawn.rotation);
            Engine.Step();
            Assert.True(split == null);
            // The two halves are taken as the first Asteroid clones after the ones counted
            // earlier, which relies on new objects being appended to the scene list. They lie 0.4
            // apart in x.
            List<GameObject> halves = Engine.scene.FindAll(o => o.name == "Asteroid(Clone)").GetRange(asteroids, 2);
            Assert.Equal(0.4f, halves[1].transform.position.x - halves[0].transform.position.x, 4);
        }

        [Fact]
        public void PauseStopsAsteroidsBeamsShipFiringAndTimerThenResumesThem()
        {
            Load("game");
            Touching(400, 160, 0.1f);
            GameController controller = Find<GameController>();
            GameObject ship = Named("Player"), asteroid = Hazards()[0], beam = Named("Beam(Clone)");
            Vector3 asteroidVelocity = asteroid.rigidbody.velocity, beamVelocity = beam.rigidbody.velocity;
            // Pause button. While paused, a second of finger input must not move anything, fire or
            // run down the level timer.
            Tap(720, 1200);
            Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
            Vector3 shipAt = ship.transform.position, asteroidAt = asteroid.transform.position, beamAt = beam.transform.position;
            float timer = controller.timeToLvlUp;
            int beams = Count("Beam(Clone)");
            Touching(100, 100, 1);
            Assert.Equal(shipAt, ship.transform.position);
            Assert.Equal(asteroidAt, asteroid.transform.position);
            Assert.Equal(beamAt, beam.transform.position);
            Assert.Equal(beams, Count("Beam(Clone)"));
            Assert.Equal(timer, controller.timeToLvlUp);
            // Resuming restores the earlier velocities, and one more frame runs the timer down
            // again.
            Tap(720, 1200);
            Assert.Equal(0, PlayerPrefs.GetInt("Pause"));
            Assert.Equal(asteroidVelocity, asteroid.rigidbody.velocity);
            Assert.Equal(beamVelocity, beam.rigidbody.velocity);
            Engine.Step();
            Assert.True(controller.timeToLvlUp < timer);
        }
    }
}
