using UnityEngine;

/// <summary>
/// NGUI steering wheel: turns finger drags into a clamped wheel angle and exposes it as
/// wheelAngleScaledToOne, in the range -1 to 1.
/// </summary>
public class NGUI_Steering : MonoBehaviour
{
	public Camera camera;
	/// <summary>
	/// Limit in degrees of total wheel rotation; it can exceed 360, so the wheel can turn more than
	/// one full turn.
	/// </summary>
	public float wheelAngleMax = 500;
	public float speedRotateBack = 1000;
	public float wheelAngleScaledToOne;
	private UIWidget uiWidget;
	private Vector3 wheelCenter;
	private float wheelAngle;
	private float wheelOldAngle;
	private bool isReset;
	private Vector3 Tend;
    GameObject HUD;
    private bool isPressed;

    public bool Pressing;

	void Start ()
	{
        HUD = GameObject.Find("UI Root");
		uiWidget = GetComponent<UIWidget>();
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
		log("Widget Center: " + wheelCenter.ToString());
	}

    void Update()
    {
        // The touch point comes from HUD_CameraScript.Tend, not from the drag delta, so that
        // component must update it before this wheel reads it.
        Tend = HUD.GetComponent<HUD_CameraScript>().Tend;

        if (!isPressed && !isReset)
        {
            resetWheel();
        }
    }

	/* storage the old angle */
    void OnPress(bool isPressed)
    {
        this.isPressed = isPressed;
        // Sets the angle to the touch point at press time, so the first drag only adds the
        // movement made since pressing.
        wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));
        isReset = false;
    }

	/* calculate the new angle */
	void OnDrag (Vector2 delta)
	{
		if (isPressed)
		{
			doSteeringCalculations();
			/* once the wheel angle applied then do the rotate */
			doSteeringWidgetRotation();
		}
	}

	void doSteeringCalculations ()
	{
		/* 
		 * always calculate from 0 location to current finger point
		 * the range is 0 ~ 180
		 */ 
		float angle = Vector2.Angle(Vector2.up, new Vector3(Tend.x - wheelCenter.x, Tend.y - wheelCenter.y, 0));

		/*
		 * protect the condition of divided by zero.
		 * also in case that the Tend is the center of wheel.
		 */
		if (Vector2.Distance(new Vector2(Tend.x, Tend.y), 
			new Vector2(wheelCenter.x, wheelCenter.y)) > 10)
		{
			// Vector2.Angle has no sign, so which side of the center the finger is on decides the
			// direction of rotation.
			if (Tend.x > wheelCenter.x)
				wheelAngle -= (angle - wheelOldAngle); 
			else
				wheelAngle += (angle - wheelOldAngle); 
		}
	    
		if (wheelAngle > wheelAngleMax)
			wheelAngle = wheelAngleMax;
		else if (wheelAngle < -wheelAngleMax)
			wheelAngle = -wheelAngleMax;

		// Updated even when the finger is inside the 10-pixel dead zone, so leaving the center
		// does not cause a jump.
		wheelOldAngle = angle;

		log("Wheel Angle: " + wheelAngle);
	}

	void doSteeringWidgetRotation ()
	{
		// rotate
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);

		// get the right most angle to one, and check divided by zero
		if (wheelAngle != 0)
		{
			// The sign is flipped: a positive wheel angle (counter-clockwise) gives a negative
			// output. For example, 250 out of 500 gives -0.5.
			wheelAngleScaledToOne = -(wheelAngle / wheelAngleMax);			
		}
		else
		{
			wheelAngleScaledToOne = 0.0f;	
		}
		
		log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}

	/// <summary>
	/// Spins the wheel back at speedRotateBack degrees per second. The rotation is applied before
	/// the angle changes, so the widget lags by one frame; the final branch snaps it to zero.
	/// </summary>
	void resetWheel ()
	{
		if(!Mathf.Approximately(wheelAngle, 0))
		{
			log("Resetting wheel angle: " + wheelAngle);
			doSteeringWidgetRotation();
			
			float rotateAngle = speedRotateBack * Time.deltaTime;
			// Stops at exactly zero when one step would overshoot, e.g. at 1000°/s and 0.02 s per
			// frame, a 15° angle snaps to 0 instead of going to -5.
			if (Mathf.Abs(rotateAngle) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0;
			}
			else if (wheelAngle > 0)
            {
                wheelAngle -= rotateAngle;
            }
			else
            {
                wheelAngle += rotateAngle;
            }
		}
		else
		{
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
		}
	}

	/* reset wheel */ 
	public void reset ()
	{
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		isReset = false;
		isPressed = false;

	}

	/* utils */
	void log (string info)
	{
	}
}
