// Stand-in for the EasyTouch plug-in (not on these machines): a virtual joystick fed by hand, touches picked with the engine stand-in's 2D physics, and button releases.
using UnityEngine;

public class Gesture
{
    /// <summary>
    /// The object under the touch, or null.
    /// </summary>
    public GameObject pickObject;

    /// <summary>
    /// The touch's screen point.
    /// </summary>
    public Vector2 position;
}

public static class EasyTouch
{
    public delegate void TouchStartHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;

    static EasyTouch()
    {
        Host.Resetting += delegate { On_TouchStart = null; };
    }

    /// <summary>
    /// Host-facing: a touch starting at a screen point, picking the collider under it through the
    /// main camera.
    /// </summary>
    public static void Touch(Vector2 screenPoint)
    {
        Gesture gesture = new Gesture();
        gesture.position = screenPoint;
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0));
        Collider2D hit = Physics2D.OverlapPoint(new Vector2(world.x, world.y));
        gesture.pickObject = (hit != null) ? hit.gameObject : null;
        if (On_TouchStart != null) On_TouchStart(gesture);
    }
}

public class EasyJoystick : MonoBehaviour
{
    public bool visible = true;

    /// <summary>
    /// The axis last given to On_Manual.
    /// </summary>
    public Vector2 axis;

    public void On_Manual(Vector2 movement)
    {
        axis = movement;
    }
}

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonUpHandler(string buttonName);

    public static event ButtonUpHandler On_ButtonUp;

    public string buttonName = "Button";

    static EasyButton()
    {
        Host.Resetting += delegate { On_ButtonUp = null; };
    }

    /// <summary>
    /// Host-facing: the button is released.
    /// </summary>
    public void Release()
    {
        if (On_ButtonUp != null) On_ButtonUp(buttonName);
    }
}
