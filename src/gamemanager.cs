using UnityEngine;

/// <summary>
/// The game's state flags, read by the scripts that drive, spawn and steer.
/// </summary>
public class gamemanager : MonoBehaviour
{
    public static bool gamefailed;
    public static bool gamefinished;
    public static bool gamepaused;
    // Set when the player steers by swipe rather than by clicking a half of the screen.
    public static bool isswipe;
}
