/*
 * Exercises the aircraft systems component through a built MissionsScene: each test starts a
 * scene, calls a control such as ToggleGear, SweepWings or ToggleHook, advances the host clock
 * with Host.RunFrames or Host.RunSeconds, then checks aircraft flags, slider values, transforms
 * and animation clip states. Timing matters throughout: a second toggle sent before the previous
 * clip has finished is expected to change nothing, so the tests wait just over a second between
 * toggles that must both take effect. Clip reads a named AnimationState from the scene model, so
 * speed and time asserts show clip direction and snapping.
 */
using UnityEngine;
using Xunit;

public class FlightTests : SceneTest
{
    /// <summary>
    /// Looks up the AnimationState by clip name on the model's Animation; the tests read its speed,
    /// time, layer and normalizedTime.
    /// </summary>
    static AnimationState Clip(MissionsScene s, string name) => s.Model.GetComponent<Animation>()[name];

    [Fact]
    public void J8_StartConfiguresFromTheAircraftsStartFlags()
    {
        // Build(false) is followed by setting the start flags before Started, because the test
        // checks what start-up derives from those flags.
        MissionsScene s = MissionsScene.Build(false);
        s.X12B.BurnerActive = s.X12B.StartWingsSwept = s.X12B.StartGearUp = s.X12B.StartHookDown = true;
        Started(s);

        Assert.Equal(1f, s.Systems.ThrottleSlider.value);
        Assert.Equal(1f, s.Systems.fourThreeThrottleSlider.value);
        Assert.True(s.X12B.WingsSwept && s.X12B.HookActive && s.Systems.Hook.activeSelf);
        Assert.Equal(30f, s.Systems.RightWing.transform.eulerAngles.y, 3);
        Assert.False(s.X12B.MainGearActive);
        Assert.Equal(1.24f, s.Systems.Wheels.transform.position.y, 3);
        // A clip speed of ±20 rather than ±1 shows start-up snapping parts to their end pose: -20
        // leaves the wings swept and 20 drops the hook.
        Assert.Equal(-20f, Clip(s, "ExtendWings").speed);
        Assert.Equal(20f, Clip(s, "LowerTailhook").speed);

        // A scene started with default flags gives the opposite case: gear down with wheels at
        // height 0, wings out and hook up.
        MissionsScene plain = Started();
        Assert.True(plain.X12B.MainGearActive);
        Assert.False(plain.X12B.WingsSwept || plain.X12B.HookActive || plain.Systems.Hook.activeSelf);
        Assert.Equal(20f, Clip(plain, "LowerMainGear").speed);
        Assert.Equal(0f, plain.Systems.Wheels.transform.position.y);
    }

    [Fact]
    public void J9_ToggleAfterburnerSetsBothSlidersAndBurnerActive()
    {
        MissionsScene s = Started();
        s.Systems.ToggleAfterburner();
        Assert.True(s.X12B.BurnerActive);
        Assert.Equal(1f, s.Systems.fourThreeThrottleSlider.value);
        // Turning the burner off drops both throttle sliders to 0.94 rather than leaving them at
        // full.
        s.Systems.ToggleAfterburner();
        Assert.False(s.X12B.BurnerActive);
        Assert.Equal(0.94f, s.Systems.ThrottleSlider.value);
        Assert.Equal(0.94f, s.Systems.fourThreeThrottleSlider.value);
    }

    [Fact]
    public void J10_SweepWingsWaitsForTheExtendWingsClipAndSetsAileronAxes()
    {
        MissionsScene s = Started();
        s.Systems.SweepWings();
        Assert.True(s.X12B.WingsSwept);
        Assert.Equal(0f, s.Systems.LeftAileron.ModelRotationAxis.x);
        Assert.Equal(-1f, Clip(s, "ExtendWings").speed);

        // This call comes before the ExtendWings clip has played, so WingsSwept stays true; after
        // 1.1 s the clip is done and the next call unsweeps.
        s.Systems.SweepWings();
        Assert.True(s.X12B.WingsSwept);
        Host.RunSeconds(1.1f);
        s.Systems.SweepWings();
        Assert.False(s.X12B.WingsSwept);
        // Unswept wings give the ailerons opposite roll axes, +1 left and -1 right, while swept
        // wings set the left axis x to 0.
        Assert.Equal(1f, s.Systems.LeftAileron.ModelRotationAxis.x);
        Assert.Equal(-1f, s.Systems.RightAileron.ModelRotationAxis.x);

        // Sent straight after the previous sweep change, this call is ignored again.
        s.Systems.SweepWings();
        Assert.False(s.X12B.WingsSwept);
    }

    [Fact]
    public void J11_ToggleGearRaisesWheelsAndOuterGearAndSetsIndicatorsLater()
    {
        MissionsScene s = Started();
        Host.RunFrames(5);
        s.Systems.ToggleGear();
        Assert.False(s.X12B.MainGearActive);
        Assert.Equal(1.24f, s.Systems.Wheels.transform.position.y, 3);
        Assert.Equal(-1f, Clip(s, "LowerOuterGear").speed);
        // The gear indicator is still on 2.4 s after raising and off by 2.6 s, and the sweep
        // prompt appears on both layouts at that point.
        Host.RunSeconds(2.4f);
        Assert.True(s.Displays.GearIndicator.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(s.Displays.GearIndicator.activeSelf || s.FourThreeDisplays.GearIndicator.activeSelf);
        Assert.True(s.Displays.SweepInstTextObj.activeSelf && s.FourThreeDisplays.SweepInstTextObj.activeSelf);

        // Sent 2.6 s after the raise, this toggle lowers the gear: wheels back at y 0 and the
        // outer-gear clip running forward.
        s.Systems.ToggleGear();
        Assert.True(s.X12B.MainGearActive);
        Assert.Equal(0f, s.Systems.Wheels.transform.position.y, 3);
        Assert.Equal(1f, Clip(s, "LowerOuterGear").speed);
    }

    [Fact]
    public void J11_GearRefusedOnTheGroundAndAt350KnotsWithWarningFor3Seconds()
    {
        MissionsScene s = Started();
        Host.RunFrames(5);
        // With a wheel touching the ground ToggleGear leaves the gear down.
        s.LeftWheel.IsTouching = true;
        s.Systems.ToggleGear();
        Assert.True(s.X12B.MainGearActive);

        s.LeftWheel.IsTouching = false;
        s.Systems.ToggleGear();
        // The 1.1 s wait lets the raise finish before lowering is tried.
        Host.RunSeconds(1.1f);
        // 350 / 1.943844 is about 180.06 m/s, exactly 350 knots, and lowering is already refused
        // at that speed.
        s.Body.velocity = new Vector3(0, 0, 350 / 1.943844f);
        s.Systems.ToggleGear();
        Assert.False(s.X12B.MainGearActive);
        Assert.True(s.Systems.GearWarning.activeSelf && s.Systems.fourThreeGearWarning.activeSelf);
        // The warning clears within 3.1 s on both layouts.
        Host.RunSeconds(3.1f);
        Assert.False(s.Systems.GearWarning.activeSelf || s.Systems.fourThreeGearWarning.activeSelf);
    }

    [Fact]
    public void J12_ToggleHookLowersAndRaisingReleasesHookedAndBrakes()
    {
        MissionsScene s = Started();
        s.Systems.ToggleHook();
        Assert.True(s.X12B.HookActive && s.Systems.Hook.activeSelf);
        // Hooked and both brakes are set by hand so the test can see raising the hook clear them.
        s.X12B.Hooked = true;
        s.Systems.LeftBrake.braking = s.Systems.RightBrake.braking = 2000;

        // Too soon after lowering, this toggle changes nothing.
        s.Systems.ToggleHook();
        Assert.True(s.X12B.HookActive && s.X12B.Hooked);
        Host.RunSeconds(1.1f);
        s.Systems.ToggleHook();
        Assert.False(s.X12B.HookActive || s.X12B.Hooked || s.Systems.Hook.activeSelf);
        Assert.Equal(0f, s.Systems.LeftBrake.braking);
        Assert.Equal(0f, s.Systems.RightBrake.braking);
    }

    [Fact]
    public void J13_BrakesSetBrakingAndWheelSoundAndAreIgnoredWhileHooked()
    {
        MissionsScene s = Started();
        // A forward speed of 20 m/s and one touching wheel are what the wheel sound needs; the
        // frame lets the systems read them.
        s.Body.velocity = new Vector3(0, 0, 20);
        s.RightWheel.IsTouching = true;
        Host.RunFrames(1);
        s.Systems.BrakesOn();
        Assert.Equal(2000f, s.Systems.LeftBrake.braking);
        Assert.Equal(2000f, s.Systems.RightBrake.braking);
        Assert.True(s.Systems.WheelSound.isPlaying);

        s.Systems.BrakesOff();
        // LeftBrakesOn and RightBrakesOn set only their own side, and to 0.01 rather than 2000.
        s.Systems.LeftBrakesOn();
        Assert.Equal(0.01f, s.Systems.LeftBrake.braking);
        Assert.Equal(0f, s.Systems.RightBrake.braking);
        s.Systems.RightBrakesOn();
        Assert.Equal(0.01f, s.Systems.RightBrake.braking);

        // While Hooked, BrakesOn and BrakesOff are both ignored, so the left brake keeps the 0.01
        // set above.
        s.X12B.Hooked = true;
        s.Systems.BrakesOn();
        s.Systems.BrakesOff();
        Assert.Equal(0.01f, s.Systems.LeftBrake.braking);
    }

    [Fact]
    public void J13_WheelSoundNeedsGroundContactAndSpeed()
    {
        MissionsScene s = Started();
        s.Body.velocity = new Vector3(0, 0, 20);
        Host.RunFrames(1);
        // Speed without ground contact does not start the wheel sound, and below, contact at zero
        // speed does not either.
        s.Systems.BrakesOn();
        Assert.False(s.Systems.WheelSound.isPlaying);
        s.Body.velocity = Vector3.zero;
        s.LeftWheel.IsTouching = true;
        Host.RunFrames(1);
        s.Systems.BrakesOn();
        Assert.False(s.Systems.WheelSound.isPlaying);
    }

    [Fact]
    public void J14_StallToneAtHighAoAAndLowSpeedAndDampingAbove500Knots()
    {
        MissionsScene s = Started();
        // Nose 10° up with the flight path 4° up at 40 m/s (about 78 knots) is expected to read an
        // angle of attack of 32, sound the stall tone and allow full deflections of 10° and 15°.
        s.X12B.transform.eulerAngles = new Vector3(-10, 0, 0);
        s.Body.velocity = Quaternion.Euler(-4, 0, 0) * new Vector3(0, 0, 40);
        Host.RunFrames(1);
        Assert.Equal(32f, s.Systems.AngleofAttack, 2);
        Assert.True(s.Systems.StallSound.isPlaying);
        Assert.Equal(10f, s.Systems.LeftStabilator.MaxDeflectionDegrees);
        Assert.Equal(15f, s.Systems.RightAileron.MaxDeflectionDegrees);

        s.X12B.transform.eulerAngles = Vector3.zero;
        // 260 m/s is about 505 knots (×1.943844), just over 500, so the deflection limits drop to
        // 5° and 8°.
        s.Body.velocity = new Vector3(0, 0, 260);
        Host.RunFrames(1);
        Assert.Equal(5f, s.Systems.RightStabilator.MaxDeflectionDegrees);
        Assert.Equal(8f, s.Systems.LeftAileron.MaxDeflectionDegrees);
    }

    [Fact]
    public void J14_NoStallToneWithHoverSliderOrOutsideSpeedBand()
    {
        MissionsScene s = Started();
        s.X12B.transform.eulerAngles = new Vector3(-10, 0, 0);
        // At 60 m/s (about 117 knots) there is no tone despite the stall attitude; back at 40 m/s
        // a hover setting of 0.1 also keeps it off.
        s.Body.velocity = Quaternion.Euler(-4, 0, 0) * new Vector3(0, 0, 60);
        Host.RunFrames(1);
        Assert.False(s.Systems.StallSound.isPlaying);
        s.Body.velocity = Quaternion.Euler(-4, 0, 0) * new Vector3(0, 0, 40);
        s.Animations.setHover(0.1f);
        Host.RunFrames(1);
        Assert.False(s.Systems.StallSound.isPlaying);
    }

    [Fact]
    public void J15_AnimationsLayersHoverPitchAndClipDirections()
    {
        MissionsScene s = Started();
        // Each clip's layer must equal its position in MissionsScene.Clips.
        for (int i = 0; i < MissionsScene.Clips.Length; i++) Assert.Equal(i, Clip(s, MissionsScene.Clips[i]).layer);

        s.Animations.setHover(0.5f);
        s.Animations.elevatorPos = 0.25f;
        Host.RunFrames(1);
        Assert.Equal(55f, s.Animations.hover_indicator.transform.eulerAngles.z, 2);
        Assert.Equal(55f, s.Animations.fourThreeHoverIndicator.transform.eulerAngles.z, 2);
        // After one frame the hover and pitch clips sit 1/60 past the values set, matching a 1/60
        // s frame step.
        Assert.Equal(0.5f + 1f / 60f, Clip(s, "HoverMode").normalizedTime, 3);
        Assert.Equal(0.25f + 1f / 60f, Clip(s, "PitchUpDown").normalizedTime, 3);

        s.Animations.raiseTailhook();
        // raiseTailhook plays LowerTailhook backwards from its end (speed -1, time 1); extendWings
        // plays its clip forward from the start.
        Assert.Equal((-1f, 1f), (Clip(s, "LowerTailhook").speed, Clip(s, "LowerTailhook").time));
        s.Animations.extendWings();
        Assert.Equal((1f, 0f), (Clip(s, "ExtendWings").speed, Clip(s, "ExtendWings").time));
        s.Animations.QuickOuterGear();
        Assert.Equal(20f, Clip(s, "LowerOuterGear").speed);

        // The outer-gear clip follows MainGearActive on the next frame: -1 when false, 1 when
        // true.
        s.X12B.MainGearActive = false;
        Host.RunFrames(1);
        Assert.Equal(-1f, Clip(s, "LowerOuterGear").speed);
        s.X12B.MainGearActive = true;
        Host.RunFrames(1);
        Assert.Equal(1f, Clip(s, "LowerOuterGear").speed);
    }
}
