/*
 * Holds the aircraft's control-side state and the handlers behind its cockpit buttons. Start
 * applies the Aircraft's starting flags for afterburner, wing sweep, gear and hook. Update derives
 * the scaled angle of attack that X12BDisplays reads, plays the stall tone and narrows
 * control-surface deflection above 500 knots. Each toggle method gates its change on the progress
 * of a model animation and then updates the matching Aircraft flag. These methods keep both
 * throttle sliders, both display sets and both gear warnings in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class X12BSystems : MonoBehaviour 
{
	public Aircraft X12B;

	public InitializeX12Animations X12Animations;

	public GameObject X12Model;

	public X12BDisplays X12Displays;

	/// <summary>
	/// Second display set kept in step with X12Displays; every gear change notifies both.
	/// </summary>
	public X12BDisplays fourThreeX12Displays;

	public Engine HorizontalFlightEngine;

	public Engine VerticalFlightEngine;

	public Slider ThrottleSlider;

	public Slider fourThreeThrottleSlider;
	
	public ControlSurface RightStabilator;
	
	public ControlSurface LeftStabilator;

	public ControlSurface RightAileron;
	
	public ControlSurface LeftAileron;
	
	public Wing RightWingAoA;

	public GameObject RightWing;

	public GameObject Wings;

	public GameObject Wheels;

	public WheelBrake LeftBrake;

	public WheelBrake RightBrake;

	public GameObject Hook;

	public WheelTouchingGround LeftWheelTouching;
	
	public WheelTouchingGround RightWheelTouching;

	public GameObject GearWarning;

	public GameObject fourThreeGearWarning;
	
	/// <summary>
	/// Wing angle of attack plus 2, times 4; read every frame by X12BDisplays for its averaged
	/// readout.
	/// </summary>
	public float AngleofAttack;

	public AudioSource WheelSound;

	public AudioSource StallSound;
    
    public void Start()
    {
        if(X12B.BurnerActive == true)
        {
            ThrottleSlider.value = 1f;
            fourThreeThrottleSlider.value = 1f;
        }
        if(X12B.StartWingsSwept == true)
        {
            X12Animations.QuickSweep();

            // Update sets these limits every frame from airspeed, so the swept-start value of 5
            // holds only until then.
            LeftStabilator.MaxDeflectionDegrees = 5;
            RightStabilator.MaxDeflectionDegrees = 5;

            RightWing.transform.Rotate(0, 30, 0);

            X12B.WingsSwept = true;
        }
        else
        {
            LeftStabilator.MaxDeflectionDegrees = 10;
            RightStabilator.MaxDeflectionDegrees = 10;

            X12B.WingsSwept = false;
        }

        if(X12B.StartGearUp == false)
        {
            X12Animations.QuickGear();
            

            X12B.MainGearActive = true;
        }
        else
        {
            X12B.MainGearActive = false;
            // Starting gear-up applies the same 1.24 upward wheel offset that ToggleGear applies
            // on retraction, so the wheels sit raised by that amount whenever MainGearActive is
            // false.
            Wheels.transform.position = new Vector3(Wheels.transform.position.x, Wheels.transform.position.y + 1.24f, Wheels.transform.position.z);
        }

        if(X12B.StartHookDown == true)
        {
            X12Animations.QuickHook();
            Hook.SetActive(true);
            X12B.HookActive = true;
        }
        else
        {
            Hook.SetActive(false);
            X12B.HookActive = false;
        }
    
    }

	public void Update()
	{
		// Example: a wing angle of 5 gives (5 + 2) * 4 = 28, inside the 25..50 stall window.
		AngleofAttack = (RightWingAoA.AngleOfAttack + 2)*4;

		// The stall tone also needs sliderPos below 0.1 and a speed between 20 and 110, and it is
		// not restarted while it is already playing.
		if(AngleofAttack > 25 && AngleofAttack < 50 && X12Animations.sliderPos < 0.1f && X12B.CurrentSpeed < 110 && X12B.CurrentSpeed > 20 && StallSound.isPlaying == false)
		{
			StallSound.Play();
		}

		// Above 500 knots, stabilators are limited to 5 degrees and ailerons to 8; otherwise the
		// limits are 10 and 15. Because this runs every frame, crossing the threshold takes effect
		// at once.
		if(X12B.GetAirspeedKnots() > 500)
		{
			DampenPitch();

			DampenRoll();
		}
		else
		{
			ResetPitch();

			ResetRoll();
		}
	}

	public void ToggleAfterburner() 
	{
		// Turning the burner off drops both sliders to 0.94; turning it on sets them to 1.
		if(X12B.BurnerActive == true)
        {
            ThrottleSlider.value = 0.94f;
            fourThreeThrottleSlider.value = 0.94f;
            X12B.BurnerActive = false;
        }
        else
        {
            ThrottleSlider.value = 1f;
            fourThreeThrottleSlider.value = 1f;
            X12B.BurnerActive = true;
        }
	}

	public void SweepWings()
    {
        if(X12B.WingsSwept == true)
        {
            // A tap is ignored unless the ExtendWings state is at or below normalized time 0 when
            // extending, or beyond 1 when sweeping.
            if(X12Model.GetComponent<Animation>()["ExtendWings"].normalizedTime > 0f)
            {
                
            }
            else
            {
                X12Animations.extendWings();
                
                X12B.WingsSwept = false;    
                
                
                // Extended wings give the ailerons opposite x axes; sweeping sets both to 0.
                LeftAileron.ModelRotationAxis.x = 1f;
                RightAileron.ModelRotationAxis.x = -1f;
            }
        }
        else
        {
            if(X12Model.GetComponent<Animation>()["ExtendWings"].normalizedTime <= 1f)
            {
                
            }
            else
            {
                X12Animations.sweepWings();
                
                X12B.WingsSwept = true;
                
                LeftAileron.ModelRotationAxis.x = 0f;
                RightAileron.ModelRotationAxis.x = 0f;
            }
        }
    }

    public void DampenPitch()
    {
    	LeftStabilator.MaxDeflectionDegrees = 5;
        RightStabilator.MaxDeflectionDegrees = 5;
    }

    public void ResetPitch()
    {
    	LeftStabilator.MaxDeflectionDegrees = 10;
        RightStabilator.MaxDeflectionDegrees = 10;
    }

    public void DampenRoll()
    {
    	LeftAileron.MaxDeflectionDegrees = 8;
        RightAileron.MaxDeflectionDegrees = 8;
    }

    public void ResetRoll()
    {
    	LeftAileron.MaxDeflectionDegrees = 15;
        RightAileron.MaxDeflectionDegrees = 15;
    }

    public void ToggleGear()
    {

        // Gear changes only while neither wheel reports ground contact.
        if(LeftWheelTouching.IsTouching == false && RightWheelTouching.IsTouching == false)
        {
            if(X12B.MainGearActive == true)
            {
                // Retracting waits until LowerMainGear is past normalized time 1; lowering
                // requires it to be at or below 0.
                if(X12Model.GetComponent<Animation>()["LowerMainGear"].normalizedTime <= 1f)
                {
                    
                }
                else
                {
                    
                    X12Animations.raiseMainGear();
                    Wheels.transform.position = new Vector3(Wheels.transform.position.x, Wheels.transform.position.y + 1.24f, Wheels.transform.position.z);
                    X12B.MainGearActive = false;
                    X12Animations.raiseOuterGear();

                    // Both display sets start their 2.5 s indicator swap.
                    X12Displays.SetGearIndicators();
                    fourThreeX12Displays.SetGearIndicators();
                }
            }
            else
            {
                // At 350 knots or more, lowering is refused; both gear warnings show instead, and
                // GearWarningRemove hides them 3 s later. Each refused tap starts its own
                // coroutine.
                if(X12B.GetAirspeedKnots() < 350)
                {
                    if(X12Model.GetComponent<Animation>()["LowerMainGear"].normalizedTime > 0f)
                    {
                        
                    }
                    else
                    {
                        X12Animations.lowerMainGear();
                        Wheels.transform.position = new Vector3(Wheels.transform.position.x, Wheels.transform.position.y - 1.24f, Wheels.transform.position.z);
                        X12B.MainGearActive = true;
                        X12Animations.lowerOuterGear();
                        

                        X12Displays.SetGearIndicators();
                        fourThreeX12Displays.SetGearIndicators();
                    }

                }
                else
                {
                    GearWarning.SetActive(true);
                    fourThreeGearWarning.SetActive(true);
                    StartCoroutine(GearWarningRemove());

                }
            }
        }
    }

    public void ToggleHook()
    {
        if(X12B.HookActive == false)
        {
            if(X12Model.GetComponent<Animation>()["LowerTailhook"].normalizedTime > 0f)
            {
                
            }
            else
            {
                X12Animations.lowerTailhook();
                Hook.SetActive(true);
                X12B.HookActive = true;
            }
        }
        else
        {
            // Raising the hook also clears Hooked and releases both brakes.
            if(X12Model.GetComponent<Animation>()["LowerTailhook"].normalizedTime <= 1f)
            {
                
            }
            else
            {
                X12Animations.raiseTailhook();
                Hook.SetActive(false);
                X12B.HookActive = false;
                X12B.Hooked = false;
                LeftBrake.braking = 0;
                RightBrake.braking = 0;
            }
        }
    }

    public void BrakesOn()
    {
        // While Hooked, all four brake methods leave the brakes untouched.
        if(X12B.Hooked == false)
        {
            LeftBrake.braking = 2000;
            RightBrake.braking = 2000;

            // The first test is Unity's object check that a component reference is present, and
            // IsTouching then decides. The wheel sound also needs a speed above 10 and no sound
            // already playing.
            if(LeftWheelTouching || RightWheelTouching)
            {
                if(WheelSound.isPlaying == false && X12B.CurrentSpeed > 10f)
                {
                    if(LeftWheelTouching.IsTouching == true || RightWheelTouching.IsTouching == true)
                    {
                        WheelSound.Play();
                    }
                }
            }
        }
    }

    public void BrakesOff()
    {
        if(X12B.Hooked == false)
        {
            LeftBrake.braking = 0;
            RightBrake.braking = 0;
        }
    }

    /// <summary>
    /// Sets only the left brake to 0.01, leaving the right brake as it was.
    /// </summary>
    public void LeftBrakesOn()
    {
        if(X12B.Hooked == false)
        {
            LeftBrake.braking = .01f;
        }
    }

    public void RightBrakesOn()
    {
        if(X12B.Hooked == false)
        {
            RightBrake.braking = .01f;
        }
    }

    /// <summary>
    /// Hides both warnings after 3 s; overlapping calls each hide them when their own wait ends.
    /// </summary>
    IEnumerator GearWarningRemove()
    {
        yield return new WaitForSeconds(3f);
        GearWarning.SetActive(false);
        fourThreeGearWarning.SetActive(false);
    }
}
