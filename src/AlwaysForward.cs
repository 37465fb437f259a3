using UnityEngine;

/// <summary>
/// Drives a traffic car or the truck along z at Speed units a second in the lane at targetx;
/// reverse drives it toward the player.
/// </summary>
public class AlwaysForward : MonoBehaviour
{
    public float targetx;
    public float Speed;
    public bool reverse;
    void Update()
    {
        float z = transform.position.z + (reverse ? -Speed : Speed) * Time.deltaTime;
        transform.position = new Vector3(targetx, transform.position.y, z);
    }
}
