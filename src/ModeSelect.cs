/*
 * Toggles between the one-way and two-way option panels, showing Next on the one-way side and Back
 * on the two-way side.
 */
using UnityEngine;

public class ModeSelect : MonoBehaviour
{
    public GameObject Next;
    public GameObject Back;
    public GameObject OneWay;
    public GameObject TwoWay;
    void Start()
    {
        // Start sets only the buttons, so which option panel shows first depends on the scene.
        Next.SetActive(true);
        Back.SetActive(false);
    }
    void Update()
    {

    }
    public void Nxt()
    {
        TwoWay.SetActive(true);
        OneWay.SetActive(false);
        Next.SetActive(false);
        Back.SetActive(true);
    }
    public void Bck()
    {
        TwoWay.SetActive(false);
        OneWay.SetActive(true);
        Next.SetActive(true);
        Back.SetActive(false);
    }
}
