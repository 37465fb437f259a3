/*
 * Copies the static Health value onto a slider every frame, and freezes the game by setting
 * Time.timeScale to 0 once Health reaches 0 or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider myslider;
    public Slider NOSslider;
    public Image currenthealthbar;
    public Text ratio;
    float hitpoint = 150f;
    float maxpoint = 150f;
    public static int Health = 100;
    public static int NOS = 100;
    void Start()
    {
        myslider.value = 100;
        NOSslider.enabled = false;

    }
    void Update()
    {
        // Health is static, so any script can change it and it keeps its value across scene
        // reloads.
        myslider.value = Health;
        if (Health <= 0)
        {
            Debug.Log("Game over");
            Time.timeScale = 0;
        }
    }



}
