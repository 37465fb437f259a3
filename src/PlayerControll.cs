/*
 * Drives the player car forward and steers it between lanes. Start reads the lane count and
 * two-way flag from PlayerPrefs. Each fixed step stores the car's z in the static currentWaypoint,
 * which the spawners read, and turns swipes or screen-half presses into a lane target x. The car
 * faces a point 20 units ahead at that x and moves forward along its facing, while speed ramps up,
 * or ramps down to a stop after failure.
 */
using UnityEngine;

public class PlayerControll : MonoBehaviour
{
    GameObject way;
    SwipeControls swpc;
    /// <summary>
    /// PlayerPrefs "NoOfLanes" and InstantiatePowerUps hold this as 0, 1 or 2, so the member order
    /// must stay as it is.
    /// </summary>
    public enum NoOfLane { twoLane, threeLane, FourLane };
    public NoOfLane noOfLanes;
    [HideInInspector]
    public bool twoWay;
    public static float currentWaypoint;
    /// <summary>
    /// Lane centre the car steers toward: ±3 for two lanes, -4, 0 or 4 for three, and ±5.5 or ±2
    /// for four; it starts at 0.
    /// </summary>
    private float targetx;
    public float speed = 2f;
    public float cameradistance = 5f;
    public Transform lookat;
    public Transform[] particle;
    public Transform followcamera;
    private int pressLatch;
    private bool left, right;
    private float time;
    void Start()
    {
        // Restores normal time, since timeScale survives scene loads and is set to 0 when a run
        // ends.
        Time.timeScale = 1;
        noOfLanes = (NoOfLane)PlayerPrefs.GetInt("NoOfLanes");
        if (PlayerPrefs.GetInt("TwoWay") == 0)
        {
            twoWay = false;
        }
        else
        {
            twoWay = true;
        }
        GUIManagerScript.showUI = false;
        time = 0;
        left = right  = false ;
        targetx = 0;
        swpc = GetComponent<SwipeControls>();

    }
    void FixedUpdate()
    {
        currentWaypoint = transform.position.z;
        if (!(gamemanager.gamefailed || gamemanager.gamefinished || gamemanager.gamepaused))
        {
            if (gamemanager.isswipe)                
            {

                string s = swpc.getSwipeDirection().ToString();
                if (s == "Right")
                {
                    MoveRight();
                }
                if (s == "Left")
                {
                    MoveLeft();
                }

            }
            else
            {
                if (Input.GetMouseButton(0))
                {
                    // pressLatch is set by one press so a held button moves only one lane; any
                    // step with the button up clears it. The right half of the screen steers right.
                    if (Input.mousePosition.x >= Screen.width / 2 && (pressLatch == 0))
                    {
                        MoveRight();
                        pressLatch = 1;
                    }
                    if (Input.mousePosition.x < Screen.width / 2 && (pressLatch == 0))
                    {
                        MoveLeft();
                        pressLatch = 1;
                    }
                }
                if (!Input.GetMouseButton(0))
                {
                    pressLatch = 0;
                }
            }
        }
        // After failure, speed drops by 1 per fixed step, and at 0 the body turns kinematic, time
        // stops and the UI is shown. Otherwise speed rises by 1 per step until it passes 115, so
        // from the default of 2 it settles at 116.
        if (gamemanager.gamefailed && speed > 0)
        {
            speed--;
        }
        else if (speed <= 0)
        {
            rigidbody.isKinematic = true;
            Time.timeScale = 0;
            GUIManagerScript.showUI = true;
        }
        else if (speed <= 115)
        {
            speed++;
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        lookat.position = new Vector3(targetx, 0, currentWaypoint + 20);
        // Steering comes only from facing the look-at point; the next step's forward move then
        // carries the car sideways toward targetx.
        transform.LookAt(lookat);
        if (!gamemanager.gamefailed)
        {
            // The camera eases toward targetx and toward cameradistance behind the car, closing z
            // three times faster than x; it stops following once the game fails.
            followcamera.position = new Vector3(Mathf.Lerp(followcamera.position.x, targetx, Time.deltaTime), followcamera.position.y, Mathf.Lerp(followcamera.position.z, transform.position.z - cameradistance, Time.deltaTime * 3));
        }
        PlayerPrefs.SetInt("Skid", 0);
    }


    public void MoveLeft()
    {
        // In three-lane mode, left moves go 4 to 0 to -4 and stop at -4. In four-lane mode, 5.5
        // goes to 2, -2 or less goes to -5.5, and anything else goes to -2, so from the starting 0
        // a left press lands on -2.
        switch (noOfLanes)
        {
            case NoOfLane.twoLane:
                targetx = -3;
                break;
            case NoOfLane.threeLane:
                if(targetx >= 0)
                targetx = (targetx == 0) ? -4 : 0;
                break;
            case NoOfLane.FourLane:
                targetx = (targetx == 5.5f) ? 2 : (targetx <= -2) ? -5.5f : -2;
                break;
        }
        left = true;
        time = Time.timeSinceLevelLoad + 0.05f;
    }
    public void MoveRight()
    {
        // Mirrors MoveLeft. In three-lane mode, right moves go -4 to 0 to 4 and stop at 4. In
        // four-lane mode, -5.5 goes to -2, 2 or more goes to 5.5, and anything else, including -2
        // and the starting 0, goes to 2.
        switch (noOfLanes)
        {
            case NoOfLane.twoLane:
                targetx = 3;
                break;
            case NoOfLane.threeLane:
                if (targetx <= 0)
                    targetx = (targetx == 0) ? 4 : 0;
                break;
            case NoOfLane.FourLane:
                if (targetx == -5.5f)
                {
                    targetx = -2;
                }
                else
                {
                    targetx = (targetx >= 2) ? 5.5f : 2;
                }
                break;
        }
        right = true;
        time = Time.timeSinceLevelLoad + 0.05f;       
    }
}
