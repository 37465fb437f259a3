using UnityEngine;

/// <summary>
/// The pickup's script; InstantiatePowerUps enables it on each spawned copy, so the prefab itself
/// stays idle.
/// </summary>
public class powerUpsScript : MonoBehaviour
{
}
