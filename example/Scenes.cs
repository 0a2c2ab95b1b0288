// The four scenes that the scripts load by name, as the engine's editor would have made them: their
// objects, components, inspector values and prefabs. Icons and styles are blank placeholders.
using UnityEngine;

/// <summary>
/// Each builder only constructs objects: every new GameObject joins Engine.scene as it is made,
/// Engine.Load then sends Awake and OnEnable to the objects the builder added, and Start follows on
/// the next Engine.Step. Objects made through Engine.Prefab are taken out of the scene, so they get
/// no messages until Instantiate copies them.
/// </summary>
public static class Scenes
{
    /// <summary>A screen of 800 x 1280 and a camera half-height of 8 give a world 10 wide and 16 high.</summary>
    public static void Register()
    {
        // With 1280 pixels over 16 world units, a unit is 80 pixels, so the 800-pixel width spans
        // 10 units.
        Screen.SetResolution(800, 1280, true);
        // Engine.Load indexes this dictionary directly, so loading a name with no entry here
        // throws rather than loading nothing.
        Engine.scenes["startMenu"] = StartMenu;
        Engine.scenes["game"] = Game;
        Engine.scenes["gameOver"] = GameOver;
        Engine.scenes["credits"] = CreditsScreen;
    }

    static void StartMenu()
    {
        GameObject camera = Common().gameObject;
        camera.AddComponent<Rigidbody>();
        camera.AddComponent<CameraMovement>();
        GameObject playAsteroid = Body(new GameObject("Play Asteroid"), 2);
        // The camera looks down with screen up along +z, so z = -2 puts this asteroid 2 units, 160
        // pixels, below the centre of the screen.
        playAsteroid.transform.position = new Vector3(0, 0, -2);
        playAsteroid.AddComponent<DestroyPlayAsteroid>().explosion = Engine.Prefab("Explosion");
        // Tagged Beam while the play asteroid stays Untagged. Engine.Contacts skips pairs with
        // equal tags, so the two meet when their boxes overlap.
        GameObject shot = Body(new GameObject("Shot") { tag = "Beam" }, 0.5f);
        shot.AddComponent<AudioSource>();
        GameObject menu = new GameObject("MenuController");
        MenuSelection selection = menu.AddComponent<MenuSelection>();
        selection.shot = shot;
        selection.playAsteroid = playAsteroid;
        selection.playGamesIcon = Icon("play games");
        selection.achievementsIcon = Icon("achievements");
        selection.leaderboardsIcon = Icon("leaderboards");
        selection.creditsIcon = Icon("credits");
        selection.tooltipStyle = new GUIStyle();
        // SocialInterface signs in from its Start, so the sign-in answer is taken on the first
        // frame after this scene loads.
        menu.AddComponent<SocialInterface>();
        menu.AddComponent<HighScoreLeaderboard>();
        menu.AddComponent<Achievements>();
        new GameObject("Background").AddComponent<InitMenuBackground>();
    }

    static void Game()
    {
        Common();
        GameObject explosion = Engine.Prefab("Explosion"), playerExplosion = Engine.Prefab("Player Explosion");
        // Type, size and speed: 0, 1 and 5 for the basic asteroid, 2, 1.5 and 4 for the split one,
        // and 3, 1 and 9 for the fast one. All three are prefabs.
        GameObject basic = Asteroid("Asteroid", 0, 1, 5, explosion, playerExplosion);
        GameObject split = Asteroid("Split Asteroid", 2, 1.5f, 4, explosion, playerExplosion);
        // Instantiate copies components field by field, so every split asteroid cloned from this
        // prefab points at the same basic prefab.
        split.GetComponent<DestroyByContact>().astBasic = basic;
        GameObject fast = Asteroid("Fast Asteroid", 3, 1, 9, explosion, playerExplosion);
        GameObject beam = Body(Engine.Prefab("Beam"), 0.4f);
        beam.tag = "Beam";
        beam.AddComponent<BeamMover>().speed = 20;

        GameObject controllerObject = new GameObject("Game Controller") { tag = "GameController" };
        GameController controller = controllerObject.AddComponent<GameController>();
        controller.astBasic = basic;
        controller.astDiv = split;
        controller.fasteroid = fast;
        controller.hazardCount = 10;
        controller.timeToLvlUp = 30;
        controller.scoreText = Text("Score Text");
        controller.highScoreText = Text("High Score Text");
        controllerObject.AddComponent<HighScoreLeaderboard>();
        controllerObject.AddComponent<Achievements>();
        controllerObject.AddComponent<PauseGame>().pauseIcon = Icon("pause");

        GameObject player = Body(new GameObject("Player") { tag = "Player" }, 1);
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The ship's nose: the ship turns 180 degrees, so its local -z is up the screen.
        GameObject shotSpawn = new GameObject("Shot Spawn");
        shotSpawn.transform.parent = player.transform;
        // Transform.position adds parent.rotation * localPosition. The 180-degree turn maps (0, 0,
        // -2) to (0, 0, 2), so with the ship at the origin the spawn sits 2 units up the screen.
        shotSpawn.transform.localPosition = new Vector3(0, 0, -2);
        PlayerController ship = player.AddComponent<PlayerController>();
        ship.shot = beam;
        ship.shotSpawn = shotSpawn.transform;
        ship.fireRate = 0.25f;
        ship.boundary = new Boundary();
        ship.tilt = 30;
        ship.tiltIncrement = 3;

        // Its Collider sizes its box from localScale, which is still one on each axis here.
        GameObject boundary = new GameObject("Boundary") { tag = "Boundary" };
        boundary.AddComponent<InitBoundary>();
        boundary.AddComponent<Collider>();
        new GameObject("Background").AddComponent<InGameBackground>();
        new GameObject("Stars").AddComponent<InitGameBackground>();
    }

    static void GameOver()
    {
        Common();
        GameObject menu = new GameObject("Game Over Menu");
        GameOverMenu gameOverMenu = menu.AddComponent<GameOverMenu>();
        gameOverMenu.scoreText = Text("Score Text");
        gameOverMenu.highScoreText = Text("High Score Text");
        gameOverMenu.restartIcon = Icon("restart");
        gameOverMenu.leaderboardsIcon = Icon("leaderboards");
        gameOverMenu.achievementsIcon = Icon("achievements");
        gameOverMenu.creditsIcon = Icon("credits");
        gameOverMenu.tooltipStyle = new GUIStyle();
        menu.AddComponent<HighScoreLeaderboard>();
        menu.AddComponent<Achievements>();
        GameObject asteroid = new GameObject("Asteroid");
        asteroid.AddComponent<Rigidbody>();
        asteroid.AddComponent<RandomRotator>().tumble = 1;
        new GameObject("Background").AddComponent<InitMenuBackground>();
    }

    static void CreditsScreen()
    {
        Common();
        new GameObject("Credits").AddComponent<Credits>().backIcon = Icon("back");
        new GameObject("Background").AddComponent<InitMenuBackground>();
    }

    /// <summary>Every scene's camera, looking down with the screen's up along world +z, and its soundtrack.</summary>
    static Camera Common()
    {
        GameObject soundtrack = new GameObject("Soundtrack");
        soundtrack.AddComponent<SoundtrackSingleton>();
        soundtrack.AddComponent<AudioSource>().Play();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        // Euler(90, 0, 0) turns forward (0, 0, 1) into (0, -1, 0), looking down from y = 10, and
        // turns up (0, 1, 0) into (0, 0, 1).
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Camera main = camera.AddComponent<Camera>();
        main.orthographicSize = 8;
        return main;
    }

    static GameObject Asteroid(string name, int type, float size, float speed, GameObject explosion, GameObject playerExplosion)
    {
        GameObject asteroid = Body(Engine.Prefab(name), size);
        // Every asteroid is tagged Hazard, so Engine.Contacts never lets two asteroids meet. Each
        // gets the same destroy and avoid values, 10 and 2.
        asteroid.tag = "Hazard";
        AsteroidMover mover = asteroid.AddComponent<AsteroidMover>();
        mover.speed = speed;
        mover.tumble = 1;
        DestroyByContact contact = asteroid.AddComponent<DestroyByContact>();
        contact.explosion = explosion;
        contact.playerExplosion = playerExplosion;
        contact.destroyValue = 10;
        contact.avoidValue = 2;
        contact.type = type;
        return asteroid;
    }

    static GameObject Body(GameObject obj, float size)
    {
        obj.AddComponent<Rigidbody>();
        obj.AddComponent<Collider>();
        // localScale is also the Collider's box, so size 2 gives a box reaching 1 unit either way
        // from the position. Instantiate copies the scale to each clone.
        obj.transform.localScale = new Vector3(size, size, size);
        return obj;
    }

    static GUIText Text(string name) => new GameObject(name).AddComponent<GUIText>();

    static Texture2D Icon(string name) => new Texture2D { name = name };
}
