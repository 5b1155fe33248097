// Stand-in for the EasyTouch input plugin: static touch and swipe events that the host raises with screen points.
using UnityEngine;

public class Gesture
{
    public Vector2 position;

    // The object whose collider contains the touch point in world space, or null.
    public GameObject GetCurrentPickedObject(bool isTwoFinger = false)
    {
        var cam = Camera.main;
        if (cam == null) return null;
        Vector2 world = cam.ScreenToWorldPoint(position);
        var hit = Physics2D.Raycast(world, Vector2.zero);
        return hit.collider != null ? hit.collider.gameObject : null;
    }
}

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event TouchUpHandler On_TouchUp;
    public static event SwipeStartHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeEndHandler On_SwipeEnd;

    static EasyTouch() => EngineHost.OnReset += () => { On_TouchUp = null; On_SwipeStart = null; On_Swipe = null; On_SwipeEnd = null; };

    public static void RaiseTouchUp(Vector2 screenPos) => On_TouchUp?.Invoke(new Gesture { position = screenPos });
    public static void RaiseSwipeStart(Vector2 screenPos) => On_SwipeStart?.Invoke(new Gesture { position = screenPos });
    public static void RaiseSwipe(Vector2 screenPos) => On_Swipe?.Invoke(new Gesture { position = screenPos });
    public static void RaiseSwipeEnd(Vector2 screenPos) => On_SwipeEnd?.Invoke(new Gesture { position = screenPos });
}
