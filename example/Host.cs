// The host's input, as Unity, EasyTouch, NGUI and the physics engine would deliver it: clicks and
// keys for one frame, touches and swipes, and trigger and collision messages to the car.
using UnityEngine;

public static class Host
{
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static Vector2 At(string name)
    {
        Transform t = GameObject.Find(name).transform;
        return new Vector2(t.position.x, t.position.y);
    }

    public static void Click(string name)
    {
        Vector2 p = At(name);
        Input.Click(p.x, p.y);
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
    }

    // A finger put down on the named object and held there for the given frames, then lifted.
    public static void Hold(string name, int frames)
    {
        Gesture g = new Gesture { position = At(name) };
        EasyTouch.RaiseTouchStart(g);
        for (int i = 0; i < frames; i++)
        {
            EasyTouch.RaiseTouchDown(g);
            Engine.Frame();
        }
        EasyTouch.RaiseTouchUp(g);
        Engine.Frame();
    }

    public static void Tap(string name)
    {
        Hold(name, 0);
    }

    public static void Swipe(string name, EasyTouch.SwipeType direction)
    {
        Gesture g = new Gesture { position = At(name), swipe = direction };
        EasyTouch.RaiseTouchStart(g);
        EasyTouch.RaiseSwipeEnd(g);
        EasyTouch.RaiseTouchUp(g);
        Engine.Frame();
    }

    // The spawned car, as MainCarScript keeps it.
    public static GameObject Car()
    {
        return GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
    }

    // A trigger message from the physics engine: the car touches the named object.
    public static void Trigger(string message, string name)
    {
        Car().SendMessage(message, GameObject.Find(name).GetComponent<Collider>());
    }

    public static void Collide(GameObject other)
    {
        Car().SendMessage("OnCollisionEnter", new Collision { gameObject = other });
    }
}
