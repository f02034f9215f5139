/*
 * Sets the inherited IsTriggered flag once the aircraft state read through X12 matches any check
 * enabled in the Inspector. Update runs every enabled check each frame. The checks are ORed, so
 * one match is enough, and nothing here sets the flag back to false. The gear, hook and delayed
 * catapult-launch checks go through the inherited DelayedTrigger coroutine instead of setting the
 * flag directly.
 */
using UnityEngine;

public class AircraftStatusTrigger : MissionTrigger {

	public bool DelayStep;
	public int DelayTime;
	public bool CheckAirspeedLessThan;
	public bool CheckAirspeedGreaterThan;
	public float StatusAirspeed;
	public bool CheckAltitudeLessThan;
	public bool CheckAltitudeGreaterThan;
	public float StatusAltitude;
	public bool CheckWheelsDown;
	public bool StatusWheelsDown;
	public bool CheckBurner;
	public bool StatusBurner;
	public bool CheckGear;
	public bool StatusGear;
	public bool CheckWings;
	public bool StatusWings;
	public bool CheckAttachedCat;
	public bool CheckLaunchedCat;
	public bool StatusAttachedCat;
	public bool CheckHookDown;
	public bool StatusHookDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Both airspeed comparisons are strict. With StatusAirspeed 150, a reading of exactly 150
		// matches neither the less-than nor the greater-than check.
		if(CheckAirspeedLessThan == true)
		{
			if (X12.GetAirspeedKnots() < StatusAirspeed)
			{
				IsTriggered = true;
			}
		}

		if(CheckAirspeedGreaterThan == true)
		{
			if (X12.GetAirspeedKnots() > StatusAirspeed)
			{
				IsTriggered = true;
			}
		}

		if(CheckAltitudeLessThan == true)
		{
			if (X12.GetAltitude() < StatusAltitude)
			{
				IsTriggered = true;
			}
		}

		if(CheckAltitudeGreaterThan == true)
		{
			if (X12.GetAltitude() > StatusAltitude)
			{
				IsTriggered = true;
			}
		}

		// This matches when the contact state equals StatusWheelsDown, so setting StatusWheelsDown
		// false makes it fire while WheelsContact is false.
		if(CheckWheelsDown == true)
		{
			if (X12.WheelsContact == StatusWheelsDown)
			{
				IsTriggered = true;
			}
		}

		if(CheckBurner == true)
		{
			if (X12.BurnerActive == StatusBurner)
			{
				IsTriggered = true;
			}
		}

		if(CheckGear == true)
		{
			// This check compares against true rather than StatusGear and always passes a fixed
			// 2.0 to DelayedTrigger.
			if (X12.MainGearActive == true)
			{
				StartCoroutine (DelayedTrigger(2.0F));
			}
		}

		if(CheckWings == true)
		{
			if (X12.WingsSwept == StatusWings)
			{
				IsTriggered = true;
			}
		}

		if(CheckAttachedCat == true)
		{
			if (X12.AttachedCat == true)
			{
				IsTriggered = true;
			}
		}

		if(CheckLaunchedCat == true)
		{
			// A launch is detected as the catapult no longer being attached. DelayStep chooses
			// between passing DelayTime to DelayedTrigger and triggering at once.
			if (X12.AttachedCat == false)
			{
				if (DelayStep == true)
				{
					StartCoroutine (DelayedTrigger (DelayTime));
				}
				else
				{
					IsTriggered = true;
				}
			}
		}

		if(CheckHookDown == true)
		{
			if (X12.HookActive == true)
			{
				StartCoroutine (DelayedTrigger (1.0F));
			}
		}
	}
}
