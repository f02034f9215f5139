// Replacement for the UnityFS flight toolkit's AircraftCamera, Engine, ControlSurface, Wing and
// WheelBrake (the toolkit is not served by any registry): the members that the game's scripts call,
// written from those calls.
using System;
using UnityEngine;

public class AircraftCamera : MonoBehaviour
{
    /// <summary>Turns the camera on this object on or off.</summary>
    public void SetCameraActive(bool active)
    {
        GetComponent<Camera>().enabled = active;
    }
}

public class Engine : MonoBehaviour { }

public class ControlSurface : MonoBehaviour
{
    public float MaxDeflectionDegrees;
    public Vector3 ModelRotationAxis;
}

public class Wing : MonoBehaviour
{
    /// <summary>Degrees between the wing's forward axis and the airflow, in the wing's vertical plane;
    /// positive when the air comes from below.</summary>
    public float AngleOfAttack
    {
        get
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * GetComponentInParent<Rigidbody>().velocity;
            if (local.y * local.y + local.z * local.z < 1e-6f) return 0f;
            return (float)(Math.Atan2(-local.y, local.z) * 180.0 / Math.PI);
        }
    }
}

public class WheelBrake : MonoBehaviour
{
    public float braking;
}
