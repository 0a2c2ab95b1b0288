using System;
using UnityEngine;

[Serializable]
public class Boundary
{
    // Position of the boundaries within viewport
    public float xMin;

    public float xMax;

    public float zMin;

    public float zMax;

    public Boundary()
    {
    }
}

[Serializable]
public class PlayerController : MonoBehaviour
{
    // Things needed to fire shots
    // Shot to spawn
    public GameObject shot;

    // Position to spawn it
    public Transform shotSpawn;

    // Time between each one is spawned
    public float fireRate;

    // Current game level
    private int lvl;

    // Used to calculate speed
    private int speedLvl;

    // Reference to speed
    private float speed;

    // Time to fire next shot
    private float nextFire;

    // Vertical offset of the target above the touch point
    private int targetOffset;

    // 1.5% of screen height
    private int shipMoveMargin;

    // Pause
    private bool paused;

    // Position boundary
    public Boundary boundary;

    // Angle of the rotation of the mesh
    public float tilt;

    // previous angle of rotation
    private float previousTilt;

    // how much it gets increased
    public float tiltIncrement;

    public PlayerController()
    {
    }

    public virtual void Update()
    {
        this.lvl = PlayerPrefs.GetInt("lvl");

        // Every seven levels, speed gains 0.07 and the fire interval drops by 0.02, with a floor
        // of 0.15 seconds. speedLvl marks the next step.
        if (this.lvl > this.speedLvl)
        {

            this.speed = this.speed + 0.07f;
            this.fireRate = this.fireRate - 0.02f;
            if (!(this.fireRate >= 0.15f))
                this.fireRate = 0.15f;
            this.speedLvl = this.speedLvl + 7;
        }
        if (this.paused)
        {
            // While paused, nextFire moves forward by the frame time so the cooldown does not
            // expire during the pause.
            this.nextFire = this.nextFire + Time.deltaTime;
        }
        else if (Input.touchCount > 0 && !(Time.time <= this.nextFire))
        {
            this.nextFire = Time.time + this.fireRate;
            UnityEngine.Object.Instantiate(this.shot, this.shotSpawn.position, this.shotSpawn.rotation);
        }
    }
    public virtual void OnEnable()
    {
        PauseGame.OnPause += new PauseGame.PauseAction(this.PlayerPaused);
    }

    public virtual void OnDisable()
    {
        PauseGame.OnPause -= new PauseGame.PauseAction(this.PlayerPaused);
    }

    public virtual void PlayerPaused()
    {
        if (PlayerPrefs.GetInt("Pause") == 1)
            this.paused = true;
        else
            this.paused = false;
    }

    public virtual void Start()
    {
        this.paused = false;
        // The target sits 7.5% of the screen height above the finger, so the ship is not hidden
        // under it. There is a 1.5% dead zone per axis.
        this.targetOffset = Mathf.RoundToInt(UnityEngine.Camera.main.pixelHeight * 0.075f);
        this.shipMoveMargin = Mathf.RoundToInt(UnityEngine.Camera.main.pixelHeight * 0.015f);

        // The following part is just for visuals: initialise the real size of the ship
        Vector3 scale = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.one) - UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.zero);
        scale.x = Mathf.Abs(scale.x);
        scale.z = Mathf.Abs(scale.z);
        if (scale.x < scale.z)
            scale.Set(scale.z, scale.z, scale.z);
        else
            scale.Set(scale.x, scale.x, scale.x);
        // The ship is a fifth of the larger viewport span.
        scale.Scale(new Vector3(1 / 5f, 1 / 5f, 1 / 5f));
        this.transform.localScale = scale;
        Vector3 position = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.2f, 0.5f));
        position.y = 0;
        this.transform.position = position;
        //Get speed from viewport to world positions
        Vector3 xStart = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.zero);
        Vector3 xEnd = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.one);
        // The speed equals the world width of the screen, so crossing it takes about one second on
        // any device.
        this.speed = Mathf.Abs(xStart.x) + Mathf.Abs(xEnd.x);
        initShipBoundary();
        // lvl and speedLvl
        this.lvl = PlayerPrefs.GetInt("lvl");
        this.speedLvl = 0;
    }

    public virtual void initShipBoundary()
    {
        Vector3 scale = UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.one) - UnityEngine.Camera.main.ViewportToWorldPoint(Vector3.zero);
        scale.x = Mathf.Abs(scale.x);
        scale.z = Mathf.Abs(scale.z);
        // The following part initialises the boundaries where the player could go
        this.boundary.xMin = -1 * scale.x / 2;
        // The horizontal limits shrink by a fifth: a span of 10 gives ±4.
        this.boundary.xMin = this.boundary.xMin - this.boundary.xMin / 5;
        this.boundary.xMax = scale.x / 2;
        this.boundary.xMax = this.boundary.xMax - this.boundary.xMax / 5;
        this.boundary.zMin = -1 * scale.z / 2;
        // The vertical limits shrink by a quarter, then shift up by 2: a span of 16 gives zMin -4
        // and zMax 8.
        this.boundary.zMin = this.boundary.zMin - (this.boundary.zMin / 4 - 2);
        this.boundary.zMax = scale.z / 2;
        this.boundary.zMax = this.boundary.zMax - (this.boundary.zMax / 4 - 2);
    }

    public virtual void FixedUpdate()
    {
        if (PlayerPrefs.GetInt("Pause") == 1)
        {
            this.rigidbody.velocity = Vector3.zero;
        }
        else
        {
            if (Input.touchCount > 0)
            {
                // Set velocity towards where the input is
                Touch touch = Input.GetTouch(0);
                float x = touch.position.x;
                float y = touch.position.y + this.targetOffset;
                // The following part calculates the ideal path for the ship to move where the player is holding down his finger and the angle in which the ship should move
                Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(this.transform.position);
                // differences
                float xDist = x - screenPos.x;
                float yDist = y - screenPos.y;
                // Combined dist for reference
                float totalDist = Mathf.Abs(xDist) + Mathf.Abs(yDist);
                // Check that we are moving
                if (Mathf.Abs(xDist) >= this.shipMoveMargin)
                {
                    // Dividing by the sum of absolute offsets makes |x| + |y| equal 1, so the
                    // speed is the same in every direction. A y inside its dead zone is left out.
                    xDist = xDist / (Mathf.Abs(yDist) >= this.shipMoveMargin ? totalDist : Mathf.Abs(xDist));
                }
                else
                {
                    // An axis inside the dead zone is dropped from the total, so the other axis
                    // gets the full speed.
                    totalDist = totalDist - Mathf.Abs(xDist);
                    xDist = 0;
                }
                // Ship margin for vertical movement
                if (Mathf.Abs(yDist) >= this.shipMoveMargin)
                {
                    yDist = yDist / totalDist;
                }
                else
                {
                    totalDist = totalDist - Mathf.Abs(yDist);
                    yDist = 0;
                }
                Vector3 movement = new Vector3(xDist, 0, yDist);
                movement = movement * this.speed;
                this.rigidbody.velocity = movement;

                // Check boundaries
                this.rigidbody.position = new Vector3(
                        Mathf.Clamp(this.rigidbody.position.x, this.boundary.xMin, this.boundary.xMax), 
                        0, 
                        Mathf.Clamp(this.rigidbody.position.z, this.boundary.zMin, this.boundary.zMax)
                        );

                // Calculate the angle of rotation of the ship where the player is touching his finger and moving in a direction
                if (xDist > 0 && this.previousTilt < 0)
                    this.previousTilt = 0;
                else if (xDist > 0 && this.previousTilt < this.tilt)
                    this.previousTilt += this.tiltIncrement;
                else if (xDist < 0 && this.previousTilt > 0)
                    this.previousTilt = 0;
                else if (xDist < 0 && this.previousTilt > -this.tilt)
                    this.previousTilt -= this.tiltIncrement;
                else
                {
                    if (xDist == 0 && this.previousTilt > 0)
                        this.previousTilt -= this.tiltIncrement / 2;
                    else if (xDist == 0 && this.previousTilt < 0)
                        this.previousTilt += this.tiltIncrement / 2;
                }
            }
            else
            {
                if (this.previousTilt > 0)
                    this.previousTilt -= this.tiltIncrement;
                else if (this.previousTilt < 0)
                    this.previousTilt += this.tiltIncrement;
            }
            // do barrel roll
            this.rigidbody.rotation = Quaternion.Euler(0, 180f, this.previousTilt);

            // Without a touch the ship stops at once instead of coasting.
            if (Input.touchCount == 0)
                this.rigidbody.velocity = Vector3.zero;
        }
    }

    public virtual void Main()
    {
    }
}
