using UnityEngine;

public enum SwipeDirection { None, Left, Right }

/// <summary>
/// Turns a press, drag and release into a swipe; getSwipeDirection answers each horizontal swipe
/// once.
/// </summary>
public class SwipeControls : MonoBehaviour
{
    // A drag shorter than this, in pixels, is a tap rather than a swipe.
    private const float minSwipeLength = 50;
    private bool pressed;
    private Vector3 start;
    private SwipeDirection direction = SwipeDirection.None;
    void Update()
    {
        if (Input.GetMouseButton(0) && !pressed)
        {
            pressed = true;
            start = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && pressed)
        {
            pressed = false;
            Vector3 drag = Input.mousePosition - start;
            if (Mathf.Abs(drag.x) >= minSwipeLength && Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
            {
                direction = drag.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
            }
        }
    }
    public SwipeDirection getSwipeDirection()
    {
        SwipeDirection swipe = direction;
        direction = SwipeDirection.None;
        return swipe;
    }
}
