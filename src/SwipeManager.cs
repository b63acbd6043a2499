/*
 * Classifies a drag as a horizontal or vertical swipe. SaveTouchPosition stores a start point,
 * CheckSwipe compares a later point against it and sets the shared Direction, and Swipe reads
 * Direction to update a text label. So CheckSwipe must run after SaveTouchPosition and before
 * Swipe.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SwipeDirection
{
    Right = 2,
    Left = 1,
    Up = 4,
    Down = 8,
    None = 0
}

public class SwipeManager : MonoBehaviour
{
    Vector3 touchPositionSaved;
    public Text testText;
    public SwipeDirection Direction { get; set; }
    private float swipeResistanceX = 30f;
    private float swipeResistanceY = 40f;

    public void SaveTouchPosition(Vector3 touchPosition)
    {
        touchPositionSaved = touchPosition;
    }

    public bool CheckSwipe(Vector3 touchPosition, Touch touch)
    {
        Direction = SwipeDirection.None;

        // This is saved minus current, so a finger moving right gives a negative x. Converting to
        // Vector2 drops z.
        Vector2 deltaSwipe = touchPositionSaved - touchPosition;

        if (Mathf.Abs(deltaSwipe.x) > swipeResistanceX)
        {
            Direction = deltaSwipe.x < 0 ? SwipeDirection.Right : SwipeDirection.Left;
             Debug.Log("횡스와이프 데스네?");
        }
        // The vertical test runs after the horizontal one and overrides it: a delta of (-50, 60)
        // first sets Right, then ends as Down.
        if (Mathf.Abs(deltaSwipe.y) > swipeResistanceY)
        {
            Direction = deltaSwipe.y < 0 ? SwipeDirection.Up : SwipeDirection.Down;
            Debug.Log("종 데스네?");
        }

        return IsSwiping(SwipeDirection.Left) || IsSwiping(SwipeDirection.Right) ||
               IsSwiping(SwipeDirection.Up) || IsSwiping(SwipeDirection.Down);
    }

    public bool IsSwiping(SwipeDirection swipeDirection)
    {
        return swipeDirection == Direction;
    }

    public void Swipe(Vector3 touchPosition, Touch touch)
    {
        if (IsSwiping(SwipeDirection.Up) || IsSwiping(SwipeDirection.Down))
        {
            testText.text = "수직 스와이프";
        }
        else if (IsSwiping(SwipeDirection.Left) || IsSwiping(SwipeDirection.Right))
        {
            testText.text = "횡 스와이프";
        }
    }
}
