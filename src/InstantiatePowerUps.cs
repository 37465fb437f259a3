/*
 * Spawns power-ups, coins, trucks and bonus-time pickups ahead of the player on separate timers.
 * Start sets each kind's first due time to one duration after level load. While the game is
 * neither failed, finished nor paused, Update spawns each kind whose due time has passed and sets
 * its next due time one duration later. Each position is the player's static currentWaypoint plus
 * a random gap, with the lane x taken from a lane count that a coroutine reads from PlayerControll
 * two seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class InstantiatePowerUps : MonoBehaviour
{
    /// <summary>
    /// Holds PlayerControll.NoOfLane as an int; it stays 0, the two-lane case, until waitTwoSce
    /// sets it.
    /// </summary>
    int noOfLanes;
    /// <summary>
    /// Absolute due times, in seconds since level load, one for each spawned kind.
    /// </summary>
    float magnetTime, turboTime, shieldTime, coinsTime, truckTime, bonusTimeTime;
    /// <summary>
    /// Gaps in seconds between spawns of each kind; a gap of 0 makes that kind spawn on each
    /// running frame in which time has advanced.
    /// </summary>
    public int magnetDutation, turboDutation, shieldDutation, coinsDutation, truckDuration, bonusTimeDuration;
    public Transform magnet, turbo, shield, bonusTime;
    public Transform[] truckPower, coins;
    void Start()
    {
        magnetTime = Time.timeSinceLevelLoad + magnetDutation;
        turboTime = Time.timeSinceLevelLoad + turboDutation;
        shieldTime = Time.timeSinceLevelLoad + shieldDutation;
        coinsTime = Time.timeSinceLevelLoad + coinsDutation;
        truckTime = Time.timeSinceLevelLoad + truckDuration;
        bonusTimeTime = Time.timeSinceLevelLoad + bonusTimeDuration;
        StartCoroutine(waitTwoSce());

    }
    void Update()
    {
        // The due-time checks are skipped while the game is failed, finished or paused, but the
        // clock keeps running, so a kind that fell due during a pause spawns once on the first
        // running frame.
        if (!(gamemanager.gamefailed || gamemanager.gamefinished || gamemanager.gamepaused))
        {
            if (magnetTime < Time.timeSinceLevelLoad)
            {
                // Gap ahead of the player is 1000 to 1999 units, since the int Range excludes its
                // max.
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        // Lane x by lane count: two lanes give -2 or 2, three give -4, 0 or 4,
                        // four give -5, -2.5, 0, 2.5 or 5. For example, Range(0, 2) returning 1
                        // gives 1 * 4 - 2 = 2.
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                // The next due time counts from now rather than from the old due time, so a late
                // spawn pushes later ones back.
                magnetTime = Time.timeSinceLevelLoad + magnetDutation;
                // Only the magnet is rotated, 90 degrees about x; the copy's powerUpsScript is
                // enabled after it is created.
                Transform instance = Instantiate(magnet, position, Quaternion.Euler(90, 0, 0)) as Transform;
                instance.GetComponent<powerUpsScript>().enabled = true;
            }
            if (shieldTime < Time.timeSinceLevelLoad)
            {
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                shieldTime = Time.timeSinceLevelLoad + shieldDutation;
                Transform instance = Instantiate(shield, position, Quaternion.identity) as Transform;
                instance.GetComponent<powerUpsScript>().enabled = true;
            }
            if (turboTime < Time.timeSinceLevelLoad)
            {
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                turboTime = Time.timeSinceLevelLoad + turboDutation;
                Transform instance = Instantiate(turbo, position, Quaternion.identity) as Transform;
                instance.GetComponent<powerUpsScript>().enabled = true;
            }
            if (coinsTime < Time.timeSinceLevelLoad)
            {
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                coinsTime = Time.timeSinceLevelLoad + coinsDutation;
                // n is 0 to 5: values 0 to 3 pick coins[0] and 4 or 5 pick coins[1], so the first
                // coin prefab comes up two times in three.
                int n = UnityEngine.Random.Range(0, 6);
                if (n < 4)
                {
                    n = 0;
                }
                else
                {
                    n = 1;
                }
                Transform instance = Instantiate(coins[n], position, Quaternion.identity) as Transform;
                instance.GetComponent<powerUpsScript>().enabled = true;
            }
            if (truckTime < Time.timeSinceLevelLoad)
            {
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                // Trucks always use truckPower[0] and get the spawn lane's x as targetx and a
                // Speed of 65 through AlwaysForward; no powerUpsScript is enabled on them.
                Transform instance = Instantiate(truckPower[0], position, Quaternion.identity) as Transform;
                instance.GetComponent<AlwaysForward>().targetx = tragetx;
                instance.GetComponent<AlwaysForward>().Speed = 65;
                truckTime = Time.timeSinceLevelLoad + truckDuration;
            }
            // Bonus time spawns only while the PlayerPrefs key TimeBeat holds 1. Until then its
            // due time is not reset, so once the key is 1 it spawns on the next running frame.
            if (bonusTimeTime < Time.timeSinceLevelLoad && PlayerPrefs.GetInt("TimeBeat") == 1)
            {
                int randomobstacle = UnityEngine.Random.Range(1000, 2000);
                float tragetx = 0;
                switch (noOfLanes)
                {
                    case 0:
                        tragetx = UnityEngine.Random.Range(0, 2) * 4 - 2;
                        break;
                    case 1:
                        tragetx = UnityEngine.Random.Range(-1, 2) * 4;
                        break;
                    case 2:
                        tragetx = UnityEngine.Random.Range(-2, 3) * 2.5f;
                        break;
                }
                Vector3 position = new Vector3(tragetx, 1, PlayerControll.currentWaypoint + randomobstacle);
                bonusTimeTime = Time.timeSinceLevelLoad + bonusTimeDuration;
                // The bonus pickup is created without enabling any component on it.
                Instantiate(bonusTime, position, Quaternion.identity);

            }
        }
    }
    /// <summary>
    /// Waits two seconds, then reads the lane count from the PlayerControll on this same
    /// GameObject, which must be present.
    /// </summary>
    IEnumerator waitTwoSce()
    {
        yield return new WaitForSeconds(2);
        // The enum cast gives 0 for twoLane, 1 for threeLane and 2 for FourLane, matching the
        // switch cases in Update.
        noOfLanes = (int)transform.GetComponent<PlayerControll>().noOfLanes;
        StopCoroutine(waitTwoSce());
    }
}
