/*
 * Drives the legacy Animation clips and sounds for an aircraft model: gear, hover mode, wing
 * sweep, tailhook and pitch. Start gives each clip its own layer. Update scrubs the hover and
 * pitch clips to sliderPos and elevatorPos every frame, turns both hover indicators, and makes the
 * outer gear follow the Aircraft's MainGearActive. The public methods, called from outside, play a
 * clip forward from its start or backward from its end, some with a sound. The Quick variants run
 * at 20 times speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitializeX12Animations : MonoBehaviour
{
    public Aircraft X12B;

    public AudioClip gear_down_audio;
    public AudioClip gear_up_audio;
    public AudioClip hover_mode_audio;
    public AudioClip swing_wing_audio;
    public AudioClip hook_audio;

    public CameraController CameraSettings;

    public float sliderPos;
    public float hover_indicator_rotation;
    public float elevatorPos = 0.5f;
    public GameObject hover_indicator;
    public GameObject fourThreeHoverIndicator;

    bool outer_gear_active = false;

    public void Start()
    {
        // Play(name) stops only the clips on the same layer. Giving each clip its own layer lets
        // gear, wings, hover and pitch run at the same time.
        GetComponent<Animation>()["LowerOuterGear"].layer = 0;
        GetComponent<Animation>()["LowerMainGear"].layer = 1;
        GetComponent<Animation>()["HoverMode"].layer = 2;
        GetComponent<Animation>()["ExtendWings"].layer = 3;
        GetComponent<Animation>()["RaiseSpoilers"].layer = 4;
        GetComponent<Animation>()["LowerTailhook"].layer = 5;
        GetComponent<Animation>()["PitchUpDown"].layer = 6;

        // Hover and pitch are enabled from the start so they contribute before Update first scrubs
        // them. ExtendWings is positioned 2 s into its clip.
        GetComponent<Animation>()["HoverMode"].enabled = true;
        GetComponent<Animation>()["PitchUpDown"].enabled = true;
        GetComponent<Animation>()["ExtendWings"].time = 2.0f;
        GetComponent<Animation>()["LowerMainGear"].time = 0.0f;

    }

    private void Update()
    {

        // sliderPos maps to 0–110 degrees about z, so a value of 0.5 gives 55.
        hover_indicator_rotation = sliderPos * 110.0f;
        // The indicators keep their x and y tilt; only z varies.
        hover_indicator.transform.eulerAngles = new Vector3(hover_indicator.transform.eulerAngles.x, hover_indicator.transform.eulerAngles.y, hover_indicator_rotation);
        fourThreeHoverIndicator.transform.eulerAngles = new Vector3(fourThreeHoverIndicator.transform.eulerAngles.x, fourThreeHoverIndicator.transform.eulerAngles.y, hover_indicator_rotation);

        // normalizedTime 0 is the clip's first frame and 1 is its last. Setting it each frame
        // before Play keeps the hover pose at sliderPos.
        GetComponent<Animation>()["HoverMode"].normalizedTime = sliderPos;
        GetComponent<Animation>().Play("HoverMode");

        // elevatorPos defaults to 0.5, which is the midpoint of the clip.
        GetComponent<Animation>()["PitchUpDown"].normalizedTime = elevatorPos;
        GetComponent<Animation>().Play("PitchUpDown");

        // outer_gear_active records the last state applied, so the outer gear clip restarts only
        // when MainGearActive changes, not every frame. Without an aircraft, the outer gear is
        // left alone.
        if (X12B != null) { 
            if (X12B.MainGearActive)
            {
                if (!outer_gear_active)
                {
                    lowerOuterGear();
                }
            }
            else
            {
                if (outer_gear_active)
                {
                    raiseOuterGear();
                }
            }
        }
    }

    public void lowerMainGear()
    {
        GetComponent<AudioSource>().PlayOneShot(gear_down_audio);
        StartCoroutine(MyTimer());
        // Plays forward from time 0 at normal speed; raiseMainGear runs the same clip in reverse.
        GetComponent<Animation>()["LowerMainGear"].speed = 1;
        GetComponent<Animation>()["LowerMainGear"].time = 0;
        GetComponent<Animation>().Play("LowerMainGear");
    }

    public void raiseMainGear()
    {
        GetComponent<AudioSource>().PlayOneShot(gear_up_audio);
        StartCoroutine(MyTimer());
        // A negative speed with time set to the clip length plays LowerMainGear backward from its
        // end to its start.
        GetComponent<Animation>()["LowerMainGear"].speed = -1;
        GetComponent<Animation>()["LowerMainGear"].time = GetComponent<Animation>()["LowerMainGear"].length;
        GetComponent<Animation>().Play("LowerMainGear");
    }

    public void extendWings()
    {

        if (X12B != null)
        {
            // With an aircraft present, the sound plays at the lowered volume only in these
            // branches; nothing restores the volume.
            if(CameraSettings.CurrentCameraIndex != 3)
            {
                if (X12B.CurrentMachNumber < 0.95f || CameraSettings.CurrentCameraIndex == 1)
                {
                    GetComponent<AudioSource>().volume = 0.25f;
                    GetComponent<AudioSource>().PlayOneShot(swing_wing_audio);
                }
            }

        }
        else
        {
            GetComponent<AudioSource>().volume = 0.25f;
            GetComponent<AudioSource>().PlayOneShot(swing_wing_audio);
        }

        GetComponent<Animation>()["ExtendWings"].speed = 1;
        GetComponent<Animation>()["ExtendWings"].time = 0;
        GetComponent<Animation>().Play("ExtendWings");
    }



    public void sweepWings()
    {

        if (X12B != null)
        {
            // The sound follows the same rule as extendWings.
            if (CameraSettings.CurrentCameraIndex != 3)
            {
                if (X12B.CurrentMachNumber < 0.95f || CameraSettings.CurrentCameraIndex == 1)
                {
                    GetComponent<AudioSource>().volume = 0.25f;
                    GetComponent<AudioSource>().PlayOneShot(swing_wing_audio);
                }
            }

        }
        else
        {
            GetComponent<AudioSource>().volume = 0.25f;
            GetComponent<AudioSource>().PlayOneShot(swing_wing_audio);
        }

        // Reverse playback from the end of ExtendWings, the mirror of extendWings.
        GetComponent<Animation>()["ExtendWings"].speed = -1;
        GetComponent<Animation>()["ExtendWings"].time = GetComponent<Animation>()["ExtendWings"].length;
        GetComponent<Animation>().Play("ExtendWings");
    }



    public void lowerTailhook()
    {

        if (X12B != null)
        {
            // The same sound rule as extendWings applies, using the hook sound.
            if (CameraSettings.CurrentCameraIndex != 3)
            {
                if (X12B.CurrentMachNumber < 0.95f || CameraSettings.CurrentCameraIndex == 1)
                {
                    GetComponent<AudioSource>().volume = 0.25f;
                    GetComponent<AudioSource>().PlayOneShot(hook_audio);
                }
            }

        }
        else
        {
            GetComponent<AudioSource>().volume = 0.25f;
            GetComponent<AudioSource>().PlayOneShot(hook_audio);
        }

        GetComponent<Animation>()["LowerTailhook"].speed = 1;
        GetComponent<Animation>()["LowerTailhook"].time = 0;
        GetComponent<Animation>().Play("LowerTailhook");
    }

    public void raiseTailhook()
    {
        if (X12B != null)
        {
            // The same camera and Mach rule as lowerTailhook applies.
            if (CameraSettings.CurrentCameraIndex != 3)
            {
                if (X12B.CurrentMachNumber < 0.95f || CameraSettings.CurrentCameraIndex == 1)
                {
                    GetComponent<AudioSource>().volume = 0.25f;
                    GetComponent<AudioSource>().PlayOneShot(hook_audio);
                }
            }

        }
        else
        {
            GetComponent<AudioSource>().volume = 0.25f;
            GetComponent<AudioSource>().PlayOneShot(hook_audio);
        }

        GetComponent<Animation>()["LowerTailhook"].speed = -1;
        GetComponent<Animation>()["LowerTailhook"].time = GetComponent<Animation>()["LowerTailhook"].length;
        GetComponent<Animation>().Play("LowerTailhook");
    }

    public void lowerOuterGear()
    {
        GetComponent<Animation>()["LowerOuterGear"].speed = 1;
        GetComponent<Animation>()["LowerOuterGear"].time = 0;
        GetComponent<Animation>().Play("LowerOuterGear");
        // Set after Play so that Update sees the outer gear as down and does not call this again
        // until MainGearActive turns false.
        outer_gear_active = true;
    }

    public void raiseOuterGear()
    {
        GetComponent<Animation>()["LowerOuterGear"].speed = -1;
        GetComponent<Animation>()["LowerOuterGear"].time = GetComponent<Animation>()["LowerOuterGear"].length;
        GetComponent<Animation>().Play("LowerOuterGear");
        outer_gear_active = false;
    }

    public void QuickGear()
    {
        // Speed 20 plays the whole clip in a twentieth of its length.
        GetComponent<Animation>()["LowerMainGear"].speed = 20;
        GetComponent<Animation>()["LowerMainGear"].time = 0;
        GetComponent<Animation>().Play("LowerMainGear");
    }

    public void QuickOuterGear()
    {
        GetComponent<Animation>()["LowerOuterGear"].speed = 20;
        GetComponent<Animation>()["LowerOuterGear"].time = 0;
        GetComponent<Animation>().Play("LowerOuterGear");
    }

    public void QuickSweep()
    {
        GetComponent<Animation>()["ExtendWings"].speed = -20;
        GetComponent<Animation>()["ExtendWings"].time = 0;
        GetComponent<Animation>().Play("ExtendWings");
    }

    public void QuickHook()
    {
        // Unlike lowerTailhook, this plays the hook sound with no camera or Mach check, at
        // whatever volume the source already has.
        GetComponent<AudioSource>().PlayOneShot(hook_audio);

        GetComponent<Animation>()["LowerTailhook"].speed = 20;
        GetComponent<Animation>()["LowerTailhook"].time = 0;
        GetComponent<Animation>().Play("LowerTailhook");
    }

    public void setHover(float slider_pos)
    {
        // Only stores the value; Update applies it to the hover clip and indicators on the next
        // frame.
        sliderPos = slider_pos;
    }

    public void NoseGearLeft()
    {
    }

    public void NoseGearRight()
    {
    }

    public void NoseGearCenter()
    {
    }

    IEnumerator MyTimer()
    {
        yield return new WaitForSeconds(0.5f);
    }

}
