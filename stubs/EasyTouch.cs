// Stand-in for EasyTouch: not EasyTouch. It holds the four touch events that HUD_CameraScript adds
// and removes; the host raises them with Raise* as the touch input would.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public EasyTouch.SwipeType swipe;
}

public class EasyTouch
{
    public enum SwipeType { None, Left, Right, Up, Down }

    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchDownHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event TouchDownHandler On_TouchDown;
    public static event TouchUpHandler On_TouchUp;
    public static event SwipeEndHandler On_SwipeEnd;

    public static void RaiseTouchStart(Gesture g) { if (On_TouchStart != null) On_TouchStart(g); }
    public static void RaiseTouchDown(Gesture g) { if (On_TouchDown != null) On_TouchDown(g); }
    public static void RaiseTouchUp(Gesture g) { if (On_TouchUp != null) On_TouchUp(g); }
    public static void RaiseSwipeEnd(Gesture g) { if (On_SwipeEnd != null) On_SwipeEnd(g); }
}
