/*
 * Frees a track piece for reuse once it lies more than 477 units behind the player car, which
 * Start finds by type.
 */
using UnityEngine;

public class Trackscript : MonoBehaviour
{
    private Transform playerCar;
    public bool isUsed;
    void Start()
    {
        isUsed = false;
        playerCar = FindObjectOfType<PlayerControll>().transform;
    }
    void Update()
    {
        if (transform.position.z < playerCar.position.z - 477)
        {
            isUsed = false;
        }
    }
}
