/*
 * Every frame, eases the camera toward an x position set by the current ScrollSnap page, enlarges
 * the child belonging to that page and shrinks the rest.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
public class MainMenuCamera : MonoBehaviour
{
    public GameObject scroller;

    void Start()
    {

    }
    void Update()
    {
        // Mathf.Lerp(target, x, .95f) keeps 95% of the current gap, so x closes 5% of the way to
        // the page's target each frame; moving from -303.5 toward -309.5, the next x is -303.8. A
        // page outside 0 to 5 leaves x where it is.
        switch (scroller.GetComponent<ScrollSnap>().CurrentPage())
        {
            case 0:
                transform.position = new Vector3(Mathf.Lerp(-303.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
            case 1:
                transform.position = new Vector3(Mathf.Lerp(-309.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
            case 2:
                transform.position = new Vector3(Mathf.Lerp(-317.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
            case 3:
                transform.position = new Vector3(Mathf.Lerp(-328.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
            case 4:
                transform.position = new Vector3(Mathf.Lerp(-339.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
            case 5:
                transform.position = new Vector3(Mathf.Lerp(-347.5f, transform.position.x, .95f), transform.position.y, transform.position.z);
                break;
        }
        // Needs at least six children, one for each page the switch handles; child i belongs to
        // page i.
        for (int i = 0; i < 6; i++)
        {
            if (i == scroller.GetComponent<ScrollSnap>().CurrentPage())
            {
                // The current page's child is set halfway between the camera's own localScale and
                // 1.2, so with a camera scale of 1 it becomes 1.1; every other child is set to
                // 0.8.
                transform.GetChild(i).localScale = new Vector3(Mathf.Lerp(transform.localScale.x, 1.2f, .5f), Mathf.Lerp(transform.localScale.y, 1.2f, .5f), Mathf.Lerp(transform.localScale.z, 1.2f, .5f));
            }
            else
            {
                transform.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
    }
}
