/*
 * Pages through store images by index, keeping only Storeimg[index] active each frame and
 * switching the arrow buttons to match the page reached. Start hides the left button because index
 * begins at 0.
 */
using UnityEngine;

public class Store : MonoBehaviour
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
        // Moving forward onto 3 leaves only the left button, and moving onto 1 or 2 shows both.
        if (index < 4)
        {
            index++;
            if (index == 3)
            {
                left.SetActive(true);
                right.SetActive(false);
            }
            else if(index==1||index==2)
            {
                left.SetActive(true);
                right.SetActive(true);
            }
        }
    }
    public void StorePrvious()
    {
        // Moving back onto 0 leaves only the right button, and moving onto 1 or 2 shows both.
        if (index > 0)
        {
            index--;
            if (index == 0)
            {
                left.SetActive(false);
                right.SetActive(true);
            }
            else if(index==1||index==2)
            {
                left.SetActive(true);
                right.SetActive(true);
            }
        }
       
    }
}
