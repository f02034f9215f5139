/*
 * Drives the HUD and instrument panel each frame from an Aircraft and an X12BSystems. It updates
 * numeric readouts, a throttle dial, a pitch-shifted horizon, bank-rotated ladders and a flight
 * path marker, and swaps sprites for afterburner, sweep, gear and hook. Angle of attack and
 * g-force are averaged over 20-frame ring buffers before display. Start chooses which gear and
 * sweep prompts are visible, and SetGearIndicators, called after a gear change, swaps them again
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class X12BDisplays : MonoBehaviour 
{
	public Aircraft X12B;

	public X12BSystems Systems;
	
	public Text AirspeedUIText;

	public Text AltitudeUIText;

	public Text HeadingUIText;

	public Text ClimbRateUIText;

	public Text IBAirspeedUIText;

	public Text IBAltitudeUIText;
	
	public Text IBHeadingUIText;

	public Text IBClimbRateUIText;

	public Text AngleofAttackText;

	public Text MachNumberText;

	public Text GForceText;

	public Image BurnerSprite;

	public Sprite BurnerActiveSprite;

	public Sprite BurnerInactiveSprite;
	
	public Image WingsSprite;

	public Sprite WingsSweptSprite;

	public Sprite WingsExtendedSprite;

	public Image GearSprite;

	public Sprite GearActiveSprite;

	public Sprite GearInactiveSprite;

	public GameObject GearIndicator;

	public Image HookSprite;

	public Sprite HookActiveSprite;

	public Sprite HookInactiveSprite;

	public GameObject PitchLadder;

	public GameObject SimpleLadder;

	public Image Horizon;

	public Image SimpleHorizon;

	public Image RollIndicator;

	public GameObject FlightPathVector;

	/// <summary>
	/// Vertical position of the flight path marker, recomputed on every fifth TimeIndex; public but
	/// hidden in the Inspector.
	/// </summary>
	[HideInInspector]
	public float FlightPath;

	/// <summary>
	/// Next AoA slot to overwrite; wraps from 19 back to 0, so the array always holds the latest 20
	/// samples.
	/// </summary>
	int AoAIndex;

	int GForceIndex;
	
	/// <summary>
	/// One sample per frame; slots start at zero, so the average ramps up over the first 20 frames.
	/// </summary>
	float[] AoA = new float[20];

	float[] GForce = new float[20];

	public GameObject SweepInstTextObj;

	public Text SweepInstText;

	public Text fuelIndicatorText;

	public Text thrustIndicatorText;

	public GameObject thrustIndicatorArm;
   
	void Start()
	{
		// Gear up hides the gear indicator, and gear down hides the sweep prompt object instead;
		// ToggleGearIndicator later flips the same pair.
		if(X12B.StartGearUp == true) 
        {
            GearIndicator.SetActive(false);
            if(X12B.StartWingsSwept == true)
            {
                SweepInstText.text = "TAP TO EXTEND WING";
            }
        }
        else 
        {
            SweepInstTextObj.SetActive(false);
        }

		for(int i = 0; i < AoA.Length; i++)
		{
			AoA[i] = 0f;
		}

		for(int i = 0; i < GForce.Length; i++)
		{
			GForce[i] = 0f;
		}
	}
	
	void Update()
	{	
		ClimbRateUIText.text = ((int)X12B.CurrentVertSpeed).ToString();

		AirspeedUIText.text = ((int)X12B.CurrentSpeed).ToString();

		HeadingUIText.text = ((int)X12B.GetHeadingDegrees()).ToString() + "°";

		AltitudeUIText.text = ((int)X12B.CurrentAltitude).ToString();

		fuelIndicatorText.text = "FUEL: " + ((int)X12B.FuelLevel).ToString() + "%";

		// Throttle 0..1 is passed to MapRange with a 0..105 target, and that result is passed
		// again with a 0..106 source and a 100..385 target to get the dial angle, which is applied
		// as a negative z rotation.
		float thrust = AppControls.MapRange(X12B.ThrottleValue, 0, 1, 0, 105);

		float armLocation = AppControls.MapRange(thrust, 0, 106, 100, 250+135);

		thrustIndicatorArm.transform.eulerAngles = new Vector3(thrustIndicatorArm.transform.rotation.eulerAngles.x, thrustIndicatorArm.transform.rotation.eulerAngles.y, -armLocation);
		thrustIndicatorText.text = ((int)thrust).ToString();

		// Readings above 100 show in red, all others in green.
		if(thrust > 100)
		{
			thrustIndicatorText.color = new Color32(255, 0, 0, 255);
		}
		else
		{
			thrustIndicatorText.color = new Color32(37, 255, 0, 255);
		}

		// Runs after the normal dial update, so with no fuel it overrides both text and arm,
		// pinning them to 0 and -100 degrees whatever the throttle.
		if(X12B.FuelLevel <= 0)
		{
			thrustIndicatorText.text = "0";
			thrustIndicatorArm.transform.eulerAngles = new Vector3(thrustIndicatorArm.transform.rotation.eulerAngles.x, thrustIndicatorArm.transform.rotation.eulerAngles.y, -100);
		}

		IBClimbRateUIText.text = "Vert. Speed: " + (int)X12B.CurrentVertSpeed + " ft/min";

		IBAirspeedUIText.text = "Airspeed: " + (int)X12B.CurrentSpeed + " kts";

		IBHeadingUIText.text = "Heading: " + (int)X12B.GetHeadingDegrees() + "°";

		IBAltitudeUIText.text = "Altitude: " + (int)X12B.CurrentAltitude + " ft";

		MachNumberText.text = X12B.CurrentMachNumber.ToString("F1");

		// Stores the angle of attack last set by X12BSystems.Update, then advances the index with
		// wraparound. Example: one sample of 20 with the other 19 slots at 0 averages 20/20 = 1.0.
		AoA[AoAIndex] = Systems.AngleofAttack;

		if(AoAIndex < AoA.Length - 1)
        {
            AoAIndex += 1;
        }
        else
        {
            AoAIndex = 0;
        }

		float avgAoA = 0;
		for(int i = 0; i < AoA.Length; i++)
		{
			avgAoA += AoA[i];
		}

		avgAoA /= AoA.Length;

		// The average is limited to -30..60, and this clamped value also drives the flight path
		// marker.
		if(avgAoA > 60)
		{
			avgAoA = 60;
		}

		if(avgAoA < -30)
		{
			avgAoA = -30;
		}

		AngleofAttackText.text = avgAoA.ToString("F1");
		
		// Same 20-sample averaging as AoA, but the g average is not clamped.
		GForce[GForceIndex] = X12B.GetGForce();

		if(GForceIndex < GForce.Length - 1)
        {
            GForceIndex += 1;
        }
        else
        {
            GForceIndex = 0;
        }

		float avgGForce = 0;
		for(int i = 0; i < GForce.Length; i++)
		{
			avgGForce += GForce[i];
		}

		avgGForce /= GForce.Length;

		GForceText.text = avgGForce.ToString("F1");

    	// Pitch in -90..90 is passed to MapRange with a -650..650 target; the simple horizon takes
    	// the same y and Horizon's x.
    	float horizonY = AppControls.MapRange(X12B.UpdatedPitchDegrees.x, -90, 90, -650, 650);
    	
		Horizon.transform.localPosition = new Vector3(Horizon.transform.localPosition.x, horizonY, Horizon.transform.localPosition.z);
    	
    	SimpleHorizon.transform.localPosition = new Vector3(Horizon.transform.localPosition.x, horizonY, SimpleHorizon.transform.localPosition.z);
    	
    	// A negative bank angle about z makes the ladders and roll indicator counter-rotate
    	// against the aircraft's roll.
    	PitchLadder.transform.eulerAngles = new Vector3(PitchLadder.transform.rotation.eulerAngles.x, PitchLadder.transform.rotation.eulerAngles.y, -X12B.UpdatedBankDegrees.z);
    	
		SimpleLadder.transform.eulerAngles = new Vector3(SimpleLadder.transform.rotation.eulerAngles.x, SimpleLadder.transform.rotation.eulerAngles.y, -X12B.UpdatedBankDegrees.z);
    	
    	RollIndicator.transform.eulerAngles = new Vector3(RollIndicator.transform.rotation.eulerAngles.x, RollIndicator.transform.rotation.eulerAngles.y, -X12B.UpdatedBankDegrees.z);
    	
		// Between updates the marker holds its last position. The source range runs from 80 down
		// to -20, so higher angle of attack moves toward the -220 end; Clamp keeps the result
		// within -220..80.
		if(AppControls.TimeIndex % 5 == 0)
		{
			FlightPath = AppControls.MapRange(avgAoA, 80f, -20f, -220f, 80f);
			
			FlightPath = Mathf.Clamp(FlightPath, -220f, 80f);

			FlightPathVector.transform.localPosition = new Vector3(FlightPathVector.transform.localPosition.x, FlightPath, FlightPathVector.transform.localPosition.z);

		}
		
		if(X12B.BurnerActive == true)
		{
			BurnerSprite.sprite = BurnerActiveSprite;
		}
		else
		{
			BurnerSprite.sprite = BurnerInactiveSprite;
		}

		// The prompt is rewritten every frame to offer the opposite of the current sweep state.
		if(X12B.WingsSwept == true)
		{
			WingsSprite.sprite = WingsSweptSprite;
			SweepInstText.text = "TAP TO EXTEND WINGS";
		}
		else
		{
			WingsSprite.sprite = WingsExtendedSprite;
			SweepInstText.text = "TAP TO SWEEP WINGS";
		}

		if(X12B.MainGearActive == true)
		{
			GearSprite.sprite = GearActiveSprite;
		}
		else
		{
			GearSprite.sprite = GearInactiveSprite;
		}

		if(X12B.HookActive == true)
		{
			HookSprite.sprite = HookActiveSprite;
		}
		else
		{
			HookSprite.sprite = HookInactiveSprite;
		}
	}

	public void SetGearIndicators()
    {
        StartCoroutine(ToggleGearIndicator());
    }

    /// <summary>
    /// MainGearActive is read after the 2.5 s wait, not at call time: gear down shows the gear
    /// indicator and hides the sweep prompt, and gear up does the reverse.
    /// </summary>
    IEnumerator ToggleGearIndicator()
    {
        yield return new WaitForSeconds(2.5f);
        if(X12B.MainGearActive == true)
        {
            GearIndicator.SetActive(true);
            SweepInstTextObj.SetActive(false);
        }
        else
        {
            GearIndicator.SetActive(false);
            SweepInstTextObj.SetActive(true);
        }
    }
}
