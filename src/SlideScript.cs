/*
 * Shows one store image at a time, chosen by index, and toggles the left and right arrow buttons
 * as index changes. Every frame, Update enables Storeimg[index] and disables every other entry.
 */
using UnityEngine;

public class SlideScript : MonoBehaviour
{
    private int index;
    public GameObject right;
    public GameObject left;
    public GameObject[] Storeimg;
    void Start()
    {
        index = 0;
        left.SetActive(false);
    }
    void Update()
    {
        for (int i = 0; i < Storeimg.Length; i++)
        {
            if (i == index)
            {
                Storeimg[i].SetActive(true);
            }
            else
            {
                Storeimg[i].SetActive(false);
            }
        }
    }
    public void StoreNext()
    {
        // Landing on 3 hides the right button, and landing on 1 or 2 shows both buttons.
        if (index < 4)
        {
            index++;
            if (index == 3)
            {
                left.SetActive(true);
                right.SetActive(false);
            }
            else if (index == 1 || index == 2)
            {
                left.SetActive(true);
                right.SetActive(true);
            }
        }
    }
    public void StorePrvious()
    {
        // Landing on 0 hides the left button, and landing on 1 or 2 shows both buttons.
        if (index > 0)
        {
            index--;
            if (index == 0)
            {
                left.SetActive(false);
                right.SetActive(true);
            }
            else if (index == 1 || index == 2)
            {
                left.SetActive(true);
                right.SetActive(true);
            }
        }

    }
}
