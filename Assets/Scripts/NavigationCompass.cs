/*
 * Points a compass needle at the selected navigation target and shows its distance in nautical
 * miles. FixedUpdate refreshes both on ticks of the shared AppControls.TimeIndex counter, and
 * CycleNavTargets changes the target and refreshes both at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class NavigationCompass : MonoBehaviour
{
    public GameObject X12;
    public Text DMEUIText;
    public Text WaypointLabel;
    public GameObject NavCompass;

    public Transform[] NavTargets;
    int NavTargetIndex;
    int NavTargetsTotal;

    public bool SetNavCompass;
    public int NavCompassIndex;

    void Start()
    {
        NavTargetsTotal = NavTargets.Length;
    }

    void FixedUpdate()
    {
        // The angle refreshes whenever TimeIndex is a multiple of 15; the distance refreshes only
        // when it equals 60.
        if(AppControls.TimeIndex % 15 == 0)
        {
            UpdateAngle();
        }
        if(AppControls.TimeIndex == 60)
        {
            UpdateDistance();
        }
    }
    public void CycleNavTargets(int paramIndex)
    {
        // A nonnegative argument jumps straight to that target; a negative one steps forward and
        // wraps, so with 3 targets index 2 goes to 0.
        if (paramIndex > -1)
        {
            NavTargetIndex = paramIndex;
        }
        else
        {
            if(NavTargetIndex == NavTargetsTotal - 1)
            {
                NavTargetIndex = 0;
            }
            else
            {
                NavTargetIndex++;
            }
        }
        UpdateDistance();
        UpdateAngle();
        WaypointLabel.text = NavTargets[NavTargetIndex].name;
    }
    public void UpdateDistance()
    {
        float TempDistance = Vector3.Distance(X12.transform.position, NavTargets[NavTargetIndex].position);
        // Scene units are treated as metres, so a distance of 10000 shows as 5.40 nm.
        TempDistance = TempDistance * 0.000539957f;        
        DMEUIText.text = TempDistance.ToString("F2") + " nm";
    }
    public void UpdateAngle()
    {
        Vector3 TempVector = (NavTargets[NavTargetIndex].position - X12.transform.position);
        // The height difference is dropped so the bearing is horizontal; the negated yaw then
        // turns the needle about its Z axis.
        TempVector.y = 0;
        Quaternion bearing = Quaternion.FromToRotation(X12.transform.forward, TempVector);
        NavCompass.transform.eulerAngles = new Vector3(NavCompass.transform.rotation.eulerAngles.x, NavCompass.transform.rotation.eulerAngles.y, -bearing.eulerAngles.y);
    }
}
