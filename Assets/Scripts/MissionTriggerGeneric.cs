/*
 * A MissionTrigger that sets the inherited IsTriggered flag, which MissionStep polls, from one of
 * several configured conditions. The conditions are the player coming within approachDistance, a
 * tagged collider entering, or a landing under 100 knots with both wheels touching. Nothing here
 * clears the flag again.
 */
using System.Collections;
using UnityEngine;

public class MissionTriggerGeneric : MissionTrigger
{
    public bool TextTrigger = true;

    public bool LandingTrigger;
    public bool delayLandingTrigger = true;

    public bool SpeedTrigger;
    public bool TargetTrigger;
    public float TargetSpeed;

    public bool approachTrigger;
    public float approachDistance;

    public WheelTouchingGround LeftWheelTouching;
    public WheelTouchingGround RightWheelTouching;

    public Aircraft X12B;

    private GameObject playerAircraft;
    private AppControls appController;

    void Start()
    {
        playerAircraft = GameObject.FindGameObjectWithTag("PlayerAircraft");
        appController = GameObject.FindGameObjectWithTag("AppController").GetComponent<AppControls>();
    }

    void FixedUpdate()
    {
        // The distance check runs only in physics steps where AppControls.TimeIndex equals 60.
        if (approachTrigger && AppControls.TimeIndex == 60)
        {
            UpdateDistance();
        }
    }

    public void UpdateDistance()
    {
        float distanceToTrigger = Vector3.Distance(playerAircraft.transform.position, transform.position);

        if (distanceToTrigger < approachDistance)
        {
            IsTriggered = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // The enter checks are exclusive and tested in this order. Because TextTrigger defaults to
        // true, it must be cleared for a target or speed trigger to work.
        if (TextTrigger)
        {
            if (col.gameObject.tag == "PlayerAircraft") IsTriggered = true;
        } 
        else if (TargetTrigger)
        {
            if (col.gameObject.tag == "Ordnance") IsTriggered = true;
        }
        else if (SpeedTrigger)
        {
            // Fires at or above TargetSpeed. With a TargetSpeed of 250, entering at 250 or 260
            // knots triggers, but 240 knots does not.
            if (col.gameObject.tag == "PlayerAircraft" && TargetSpeed <= X12B.GetAirspeedKnots()) IsTriggered = true;
        }

    }

    void OnTriggerStay(Collider col)
    {
        if (LandingTrigger)
        {
            if (col.gameObject.tag == "PlayerAircraft" && X12B.GetAirspeedKnots() < 100.0f && LeftWheelTouching.IsTouching && RightWheelTouching.IsTouching)
            {
                
                // OnTriggerStay runs every physics step while overlapping, so each qualifying step
                // starts another 3 s coroutine. The first of these sets the flag 3 s after the
                // first qualifying step.
                if (delayLandingTrigger)
                {
                    StartCoroutine(DelayedTrigger(3.0f));
                }
                else
                {
                    IsTriggered = true;
                }
            }
        }
    }

    IEnumerator DelayedTrigger(float timetowait)
    {
        yield return new WaitForSeconds(timetowait);
        IsTriggered = true;
    }
}
