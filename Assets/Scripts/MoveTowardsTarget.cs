using UnityEngine;

/// <summary>
/// Slides this object toward the target at a fixed speed in units per second and turns it to face
/// the direction of travel.
/// </summary>
public class MoveTowardsTarget : MonoBehaviour
{

    public float speed = 5.0f;
    public Transform target;
    public bool fixedAltitude = true;

    void Update()
    {
       // By default the object keeps its own height and follows the target only in x and z.
       var desiredposition = new Vector3(target.position.x, transform.position.y, target.position.z);

       if (!fixedAltitude) desiredposition = target.position;

       transform.position = Vector3.MoveTowards(transform.position, desiredposition, speed*Time.deltaTime);
       // At the target position there is no direction to face, so the facing stays.
       if (transform.position != desiredposition) transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(desiredposition - transform.position), 0.5f);
    }
}
