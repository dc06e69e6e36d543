using UnityEngine;

/// <summary>
/// Drives the car from the HUD on "UI Root": CarThrottle 1 speeds it up in the gear's direction
/// (GearMode 1 forward, 2 reverse), -1 brakes, 0 lets it roll to a stop, and
/// wheelAngleScaledToOne turns it. It writes the rigidbody's velocity.
/// </summary>
public class CarController : MonoBehaviour
{
    public Save_score saves;
    public int GearMode = 1;
    public float CurrentSpeed;
    public bool GoReverse;
    public float MaxSpeed = 10;
    public float Acceleration = 5;
    public float BrakeDeceleration = 15;
    public float RollDeceleration = 2;
    public float TurnSpeed = 60;

    GameObject HUD;

    void Start()
    {
        HUD = GameObject.Find("UI Root");
        // Only a level has a HUD; in the garage the car stands still.
        if (HUD == null)
            enabled = false;
    }

    void Update()
    {
        if (saves.Pause)
            return;

        HUD_CameraScript controls = HUD.GetComponent<HUD_CameraScript>();
        GoReverse = GearMode == 2;
        float direction = GoReverse ? -1 : 1;

        if (controls.CarThrottle == 1)
            CurrentSpeed = Toward(CurrentSpeed, direction * MaxSpeed, Acceleration * Time.deltaTime);
        else if (controls.CarThrottle == -1)
            CurrentSpeed = Toward(CurrentSpeed, 0, BrakeDeceleration * Time.deltaTime);
        else
            CurrentSpeed = Toward(CurrentSpeed, 0, RollDeceleration * Time.deltaTime);

        Vector3 angles = transform.eulerAngles;
        angles.y += controls.wheelAngleScaledToOne * TurnSpeed * (CurrentSpeed / MaxSpeed) * Time.deltaTime;
        transform.eulerAngles = angles;

        float yaw = angles.y * Mathf.PI / 180;
        rigidbody.velocity = new Vector3(Mathf.Sin(yaw) * CurrentSpeed, 0, Mathf.Cos(yaw) * CurrentSpeed);
        transform.position = new Vector3(transform.position.x + rigidbody.velocity.x * Time.deltaTime, transform.position.y,
            transform.position.z + rigidbody.velocity.z * Time.deltaTime);
    }

    static float Toward(float value, float target, float step)
    {
        if (Mathf.Abs(target - value) <= step)
            return target;
        return value + (target > value ? step : -step);
    }
}
