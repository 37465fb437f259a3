/*
 * Switches the main menu between its panels by turning one on and another off on each button
 * press. Start leaves only the main panel showing. Play leads from main to store, then mode, then
 * loading, and each back button returns one step. Help and exit each open from main and close back
 * to it, and the exit panel's confirm quits the application, which has no effect inside the Unity
 * editor.
 */
using UnityEngine;

public class GameManagerNew : MonoBehaviour
{
    public GameObject MainPanel;
    public GameObject ExitPanel;
    public GameObject HelpPanel;
    public GameObject StorePanel;
    public GameObject ModePanel;
    public GameObject LoadingPanel;
    void Start()
    {
        MainPanel.SetActive(true);
        ExitPanel.SetActive(false);
        HelpPanel.SetActive(false);
        StorePanel.SetActive(false);
        ModePanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }
    void Update()
    {

    }
    public void PlayBtn()
    {
        StorePanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    public void ExitBtn()
    {
        ExitPanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    public void HelpBtn()
    {
        HelpPanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    public void HelpNo()
    {
        HelpPanel.SetActive(false);
        MainPanel.SetActive(true);
    }
    public void ExitNo()
    {
        ExitPanel.SetActive(false);
        MainPanel.SetActive(true);
    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void StorePlay()
    {
        StorePanel.SetActive(false);
        ModePanel.SetActive(true);
    }
    public void StoreBack()
    {
        StorePanel.SetActive(false);
        MainPanel.SetActive(true);
    }
    public void ModePlay()
    {
        ModePanel.SetActive(false);
        LoadingPanel.SetActive(true);
    }
    public void ModeBack()
    {
        StorePanel.SetActive(true);
        ModePanel.SetActive(false);
    }
}
