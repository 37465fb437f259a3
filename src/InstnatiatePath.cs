/*
 * Sets up the endless road and recycles its track pieces. Start enables and sets the direction of
 * the SingleLineTraffic components on this object to match PlayerControll's lane count and two-way
 * flag, and points three shared road materials at the matching textures. It then creates eight
 * track pieces at the origin. Each time a collider whose name contains Track enters this object's
 * trigger, a free piece moves to the next slot ahead and is marked used; Trackscript frees it
 * again once the player is far past it.
 */
using UnityEngine;

public class InstnatiatePath : MonoBehaviour
{
    /// <summary>
    /// Needs at least four prefabs, because Start makes two copies of each of the first four.
    /// </summary>
    public GameObject[] tracks;
    /// <summary>
    /// Pool of eight pieces that are moved ahead and reused.
    /// </summary>
    private GameObject[] instantiatedTracks;
    /// <summary>
    /// z at which the next recycled piece is placed; it grows by one step on each placement.
    /// </summary>
    private float distance;
    void Start()
    {
        instantiatedTracks = new GameObject[8];
        // Needs at least four SingleLineTraffic components, since each lane case indexes line[0]
        // to line[3]; their order decides which ones are enabled and reversed.
        SingleLineTraffic[] line = transform.GetComponents<SingleLineTraffic>();
        bool twoWay = transform.GetComponent<PlayerControll>().twoWay;
        switch (transform.GetComponent<PlayerControll>().noOfLanes)
        {
            case PlayerControll.NoOfLane.twoLane:
                line[0].enabled = true;line[1].enabled = true;line[2].enabled = false;line[3].enabled = false;
                // In two-way mode the higher-index lines carry reversed traffic (one of two, one
                // of three, or two of four), and the textures whose names end in " t" are used.
                if (twoWay)
                {
                    line[0].reverse = false; line[1].reverse = true;
                    // Resources.Load returns the shared material asset, so setting its mainTexture
                    // changes every renderer that uses that material.
                    Resources.Load<Material>("Material/road cracked texture").mainTexture =Resources.Load( "RoadTexture/road cracked texture 2 t")  as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 2 t") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 2 t") as Texture;
                }
                else
                {
                    line[0].reverse = false; line[1].reverse = false;
                    Resources.Load<Material>("Material/road cracked texture").mainTexture = Resources.Load("RoadTexture/road cracked texture 2") as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 2") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 2") as Texture;
                }
                break;
            case PlayerControll.NoOfLane.threeLane:
                line[0].enabled = true; line[1].enabled = true; line[2].enabled = true; line[3].enabled = false;
                if (twoWay)
                {
                    line[0].reverse = false; line[1].reverse = false;line[2].reverse = true;
                    Resources.Load<Material>("Material/road cracked texture").mainTexture = Resources.Load("RoadTexture/road cracked texture 3 t") as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 3 t") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 3 t") as Texture;
                }
                else
                {
                    line[0].reverse = false; line[1].reverse = false; line[2].reverse = false;
                    Resources.Load<Material>("Material/road cracked texture").mainTexture = Resources.Load("RoadTexture/road cracked texture 3") as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 3") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 3") as Texture;
                }
                break;
            case PlayerControll.NoOfLane.FourLane:
                line[0].enabled = true; line[1].enabled = true; line[2].enabled = true; line[3].enabled = true;
                if (twoWay)
                {
                    line[0].reverse = false; line[1].reverse = false;line[2].reverse = true;line[3].reverse = true;
                    Resources.Load<Material>("Material/road cracked texture").mainTexture = Resources.Load("RoadTexture/road cracked texture 4 t") as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 4 t") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 4 t") as Texture;
                }
                else
                {
                    line[0].reverse = false; line[1].reverse = false; line[2].reverse = false; line[3].reverse = false;
                    Resources.Load<Material>("Material/road cracked texture").mainTexture = Resources.Load("RoadTexture/road cracked texture 4") as Texture;
                    Resources.Load<Material>("Material/road texture").mainTexture = Resources.Load("RoadTexture/road texture 4") as Texture;
                    Resources.Load<Material>("Material/snow road texture").mainTexture = Resources.Load("RoadTexture/snow road texture 4") as Texture;
                }
                break;
        }
        for (int x = 0; x < 8; x++)
        {
            // x / 2 is integer division, so x 0 and 1 use tracks[0], 2 and 3 use tracks[1], and so
            // on up to 6 and 7 using tracks[3].
            instantiatedTracks[x] = Instantiate(tracks[(x / 2)], Vector3.zero, Quaternion.identity) as GameObject;
        }
        // The first placement z, 715.5, is three steps of 238.5.
        distance = 715.5f;
    }
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Track"))
        {
            int rand = 0;
            // Draws random slots until it hits a piece whose isUsed is false; at least one of the
            // eight must be free, or the loop keeps drawing.
            do
            {
                rand = Random.Range(0, 8);
            } while (instantiatedTracks[rand].GetComponent<Trackscript>().isUsed);
            instantiatedTracks[rand].transform.position = new Vector3(0, 0, distance);
            instantiatedTracks[rand].GetComponent<Trackscript>().isUsed = true;
            // 238.5 is the spacing between consecutive placed pieces.
            distance += 238.5f;
        }
    }
}
