/*
 * Spawns traffic cars in one lane ahead of the player. Start picks the lane's x from the player's
 * lane count and CurrentLine. Update spawns a random car each time the player's z enters the first
 * 3 units of a new interval, and re-arms once z is past them.
 */
using UnityEngine;

public class SingleLineTraffic : MonoBehaviour
{
    public enum Line { Leftline, Centerline, Rightline, RightMostLine }
    public int duration = 10;
    public int distance = 100;
    public GameObject[] trafficcarobj;
    public float speed;
    public Line CurrentLine;
    public bool reverse;
    private float zpoistion;
    private float xposition;
    bool cangenerate = true;
    private int range;
    /// <summary>
    /// Needs PlayerControll on this object. In two-lane mode, any line other than Leftline sits at
    /// 3; in three-lane mode, any line other than Leftline or Centerline sits at 4.
    /// </summary>
    void Start()
    {

        range = 0;
        switch (transform.GetComponent<PlayerControll>().noOfLanes)
        {
            case PlayerControll.NoOfLane.twoLane:
                xposition = CurrentLine == Line.Leftline ? -3 : 3;
                break;
            case PlayerControll.NoOfLane.threeLane:
                xposition = CurrentLine == Line.Leftline ? -4 : ((CurrentLine == Line.Centerline) ? 0 : 4);
                break;
            case PlayerControll.NoOfLane.FourLane:
                xposition = CurrentLine == Line.Leftline ? - 5.5f : (CurrentLine == Line.Centerline) ? - 2 : (CurrentLine == Line.Rightline) ? 2 : 5.5f;
                break;

        }
    }
    void Update()
    {

        if (!(gamemanager.gamefailed || gamemanager.gamefinished || gamemanager.gamepaused))
        {
            zpoistion = transform.position.z;
            // With duration 10 and range 0, a car spawns when z mod 10 first drops below 3, for
            // example at z 1202. cangenerate stays false until z mod 10 exceeds 3, giving one car
            // per 10 units.
            if ((zpoistion % (duration - range) < 3) && cangenerate )
            {
                cangenerate = false;
                // The int Range returns 0 while its max is 0, so range stays 0 for the first 50 s;
                // at 120 s it is 0 or 10, shortening the interval by up to 10. Its max is held to
                // duration / 10, so range stays below duration (always 0 at the default 10) and
                // the interval never reaches 0.
                range = UnityEngine.Random.Range(0, Mathf.Min((int)(Time.timeSinceLevelLoad / 50), duration / 10)) * 10;
                int ran = UnityEngine.Random.Range(0, trafficcarobj.Length);
                // Cars appear distance units ahead of the player on this line's x, and get this
                // line's reverse flag and speed through AlwaysForward.
                Vector3 position = new Vector3(xposition, .1f, PlayerControll.currentWaypoint + distance);
                GameObject traffic = Instantiate(trafficcarobj[ran], position, Quaternion.identity) as GameObject;
                traffic.GetComponent<AlwaysForward>().targetx = xposition;
                if (reverse)
                {
                    traffic.GetComponent<AlwaysForward>().reverse = true;
                }
                else
                {
                    traffic.GetComponent<AlwaysForward>().reverse = false;
                }
                traffic.GetComponent<AlwaysForward>().Speed = speed;
            }
            if ((zpoistion % (duration - range) > 3))
            {
                cangenerate = true;
            }
        }
    }
}
