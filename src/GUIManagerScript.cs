using UnityEngine;

/// <summary>
/// Shows the game-over panel while showUI is set; PlayerControll clears it at start and sets it
/// once the failed car has stopped.
/// </summary>
public class GUIManagerScript : MonoBehaviour
{
    public static bool showUI;
    public GameObject GameOverPanel;
    void Update()
    {
        GameOverPanel.SetActive(showUI);
    }
}
