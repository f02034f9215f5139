// Replacement for the UnityFS flight toolkit's Aircraft (the toolkit is not served by any registry):
// the members that the game's scripts call, written from those calls. It reads its own Rigidbody and
// Transform; the flight dynamics (thrust, lift, drag) are not rebuilt, so the host sets the velocity
// and pose.
using System;
using UnityEngine;

public class Aircraft : MonoBehaviour
{
    public bool MainGearActive;
    public bool HookActive;
    public bool Hooked;
    public bool AttachedCat;
    public bool WingsSwept;
    public bool BurnerActive;
    public bool StartGearUp;
    public bool StartWingsSwept;
    public bool StartHookDown;
    public float FuelLevel = 100f;
    public float ThrottleValue;
    public WheelTouchingGround LeftWheelTouching;
    public WheelTouchingGround RightWheelTouching;

    // Refreshed each frame.
    public float CurrentSpeed;
    public float CurrentAltitude;
    public float CurrentVertSpeed;
    public float CurrentMachNumber;
    public Vector3 UpdatedPitchDegrees;
    public Vector3 UpdatedBankDegrees;
    public bool WheelsContact;

    Vector3 lastVelocity;
    float gForce = 1f;

    public float GetAirspeedKnots() => GetComponent<Rigidbody>().velocity.magnitude * 1.943844f;

    public float GetAltitude() => transform.position.y * 3.28084f;

    public float GetRateOfClimbFPM() => GetComponent<Rigidbody>().velocity.y * 3.28084f * 60f;

    public float GetHeadingDegrees() => transform.eulerAngles.y;

    /// <summary>Acceleration along the aircraft's up axis plus gravity, in g: 1 in level flight.</summary>
    public float GetGForce() => gForce;

    void Start()
    {
        lastVelocity = GetComponent<Rigidbody>().velocity;
    }

    void FixedUpdate()
    {
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        Vector3 acceleration = (velocity - lastVelocity) / Time.fixedDeltaTime;
        lastVelocity = velocity;
        Vector3 up = transform.up;
        gForce = (Vector3.Dot(acceleration, up) + 9.81f * up.y) / 9.81f;
    }

    void Update()
    {
        CurrentSpeed = GetAirspeedKnots();
        CurrentAltitude = GetAltitude();
        CurrentVertSpeed = GetRateOfClimbFPM();
        CurrentMachNumber = CurrentSpeed / 661.47f;
        Vector3 euler = transform.eulerAngles;
        UpdatedPitchDegrees = UpdatedBankDegrees = new Vector3(Signed(euler.x), Signed(euler.y), Signed(euler.z));
        WheelsContact = (LeftWheelTouching != null && LeftWheelTouching.IsTouching) || (RightWheelTouching != null && RightWheelTouching.IsTouching);
    }

    static float Signed(float degrees) => degrees > 180f ? degrees - 360f : degrees;
}
