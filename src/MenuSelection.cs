// Selection of the menu buttons

using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuSelection : MonoBehaviour
{
    public GameObject shot;
    public GameObject playAsteroid; // Detecting touch on the asteroid
    
    public Texture2D playGamesIcon;
    public Texture2D achievementsIcon;
    public Texture2D leaderboardsIcon;
    public Texture2D creditsIcon;
    
    public GUIStyle tooltipStyle;
    
    private SocialInterface socialInterface;
    private HighScoreLeaderboard highScoreLeaderboard;
    private Achievements achievements;
    /// <summary>
    /// Stays true unless a touch begins off the play asteroid, and is reset when each touch ends,
    /// so only a touch that both begins and ends on the asteroid counts.
    /// </summary>
    private bool tap;
    private CameraMovement cameraMovement;

    // Pixel size
    private float w, h; // w = Screen.width / 5, h = Screen.height / 5

    /// <summary>
    /// Set by StartGame; it hides the whole GUI and blocks a second start.
    /// </summary>
    private bool starting;

    /// <summary>
    /// Screen size is read once here, when the scene has loaded, so later resizing does not move
    /// the buttons.
    /// </summary>
    void Awake()
    {
        tap = true;
        // This is integer division before the float store, so widths of 1080 and 1083 pixels both
        // give w = 216.
        w = Screen.width / 5;
        h = Screen.height / 5;
    }

    void Start()
    {
        starting = false;
        // Missing components are only logged; of these references, only cameraMovement is checked
        // again later, in Update.
        cameraMovement = (CameraMovement)Camera.main.GetComponent (typeof(CameraMovement));
        if (cameraMovement == null)
            Debug.Log ("Cannot find 'CameraMovement' script");
        socialInterface = (SocialInterface)GetComponent(typeof (SocialInterface));
        if (socialInterface == null)
            Debug.Log ("Cannot find 'SocialInterface' script");
        highScoreLeaderboard = (HighScoreLeaderboard)GetComponent(typeof (HighScoreLeaderboard));
        if (highScoreLeaderboard == null)
            Debug.Log ("Cannot find 'HighScoreLeaderboard' script");
        achievements = (Achievements)GetComponent(typeof (Achievements));
        if (achievements == null)
            Debug.Log ("Cannot find 'Achievements' script");

        // Places the shot just below the bottom of the view (viewport y -0.1), then forces its
        // world y to 0.
        shot.transform.position = Camera.main.ViewportToWorldPoint (new Vector3(0.5f, -0.1f, 0f));
        Vector3 pos = shot.transform.position; pos.y = 0; shot.transform.position = pos;
    }

    void OnGUI()
    {
        if (!starting)
        {
            // The sign-in and credits buttons show only when "Logged" exists and isn't 1.
            // Otherwise, including when the key was never set, credits, leaderboards and
            // achievements show.
            if (PlayerPrefs.HasKey("Logged") && PlayerPrefs.GetInt("Logged") != 1)
            {
                // Buttons are w-sized squares on a grid of fifths: x = w is the second column, w*3
                // the fourth, and y = h*3 the fourth row.
                if (GUI.Button(new Rect(w, h*3, w, w), new GUIContent(playGamesIcon, "Login to Google Play Games")))
                {
                    Debug.Log("Login Google Play Games");
                    socialInterface.SignIn();
                }
                if (GUI.Button(new Rect(w*3, h*3, w, w), new GUIContent(creditsIcon, "Credits")))
                {
                    PlayerPrefs.SetInt("Credits", 1);
                    Application.LoadLevel("credits");
                }
            }
            else
            {
                if (GUI.Button(new Rect(w*2, h*4, w, w), new GUIContent(creditsIcon, "Credits")))
                {
                    PlayerPrefs.SetInt("Credits", 1);
                    Application.LoadLevel("credits");
                }
                if (GUI.Button(new Rect(w*3, h*3, w, w), new GUIContent(leaderboardsIcon, "Leaderboards")))
                {
                    Debug.Log("High Score leaderboard");
                    highScoreLeaderboard.ShowHighScoreLeaderboard();
                }
                if (GUI.Button(new Rect(w, h*3, w, w), new GUIContent(achievementsIcon, "Achievements")))
                {
                    Debug.Log("Achievements");
                    achievements.ShowAchievements();
                }
            }
            
            // Shows the hovered button's tooltip text, anchored at mid-width (2.5w) on the bottom
            // edge (5h).
            GUI.Label(new Rect(w*2.5f, h*5, 0, 0), GUI.tooltip, tooltipStyle); // Tooltip
        }
    }
    
    void Update()
    {   // 'Back' button
        if(Input.GetKeyDown(KeyCode.Escape)) 
            Application.Quit();
        
        // http://unity3d.com/learn/tutorials/projects/roll-ball/restart-level?playlist=17141
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            
            // Only the first touch is read. If that touch begins with a ray missing the asteroid's
            // collider within 50 units, tap is cleared for the rest of the touch.
            if (touch.phase == TouchPhase.Began)
            {   
                if (! playAsteroid.collider.Raycast(ray, out hit, 50))
                    tap = false;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // On release the ray must hit the asteroid again, so a drag that starts on it and
                // ends elsewhere does nothing.
                if (tap && playAsteroid.collider.Raycast(ray, out hit, 50))
                {
                    Debug.Log ("Hit detected on object " + name + " at point " + hit.point);
                    // The game only starts from the object named "MenuController", when the
                    // camera script was found, and once.
                    if (name == "MenuController" && cameraMovement != null && !starting)
                        StartCoroutine(StartGame (touch));
                }
                // Reset for the next touch, whatever this one did.
                tap = true;
            }
        }
    }
    
    /// <summary>
    /// Fires the shot from the touch's x. After one second it starts the camera move, which loads
    /// the game scene when the camera arrives.
    /// </summary>
    IEnumerator StartGame (Touch touch)
    {
        starting = true;
        Debug.Log(Camera.main.ScreenToViewportPoint(touch.position));
        float posX = Camera.main.ScreenToWorldPoint(touch.position).x; // Posicion en X, convertida a las coordenadas de Unity
        // Only x is taken from the touch, so the shot keeps its start y and z and lines up under
        // the finger.
        Vector3 pShot = shot.transform.position; pShot.x = posX; shot.transform.position = pShot;
        
        // Speed 7 along this controller's forward axis, not the shot's own.
        shot.rigidbody.velocity = transform.forward * 7;
        shot.audio.Play();
        
        // The one-second wait lets the shot travel before the camera starts moving.
        yield return new WaitForSeconds (1);
        cameraMovement.MoveCamera ();
    }
}
