/*
 * Checks the cockpit displays, camera switching and the smaller world components: X12BDisplays
 * readouts from a set attitude and velocity, CameraController cycling chase, cockpit and orbit
 * views with their overlays, the transonic vapor cone, wheel ground contact, ordnance release and
 * reload, the navigation compass, building tiles, a mover and a worker animation. Scene tests
 * start a MissionsScene, set state directly on the aircraft or its body, run host frames and read
 * UI text, colors, sprites and transforms. Standalone components are added with MissionsScene.Add
 * and driven by sending Unity message names such as OnTriggerEnter and OnTriggerExit. Armed
 * prepares a DropOrdnance for both ordnance tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void J16_DisplaysShowFlightReadoutsAttitudeAndSprites()
    {
        MissionsScene s = Started();
        s.X12B.transform.eulerAngles = new Vector3(-10, 90, 20);
        s.Body.velocity = new Vector3(100, 10, 0);
        s.X12B.transform.position = new Vector3(0, 1000, 0);
        s.X12B.FuelLevel = 80;
        s.X12B.ThrottleValue = 0.5f;
        s.X12B.BurnerActive = s.X12B.WingsSwept = true;
        Host.RunFrames(40);

        X12BDisplays hud = s.Displays;
        // 195 matches the speed of (100, 10, 0), about 100.5 m/s, in knots: 100.5 × 1.943844 ≈
        // 195.4, shown without decimals.
        Assert.Equal("195", hud.AirspeedUIText.text);
        Assert.Equal("Altitude: " + (int)(s.X12B.transform.position.y * 3.28084f) + " ft", hud.IBAltitudeUIText.text);
        Assert.Equal("90°", hud.HeadingUIText.text);
        // 1968 matches the 10 m/s vertical speed in feet per minute: 10 × 3.28084 × 60 ≈ 1968.5,
        // cut to an integer.
        Assert.Equal("1968", hud.ClimbRateUIText.text);
        // 0.3 matches 195.4 knots over 661.47 knots, about 0.295, to one decimal.
        Assert.Equal("0.3", hud.MachNumberText.text);
        Assert.Equal("0.9", hud.GForceText.text);
        Assert.Equal("FUEL: 80%", hud.fuelIndicatorText.text);
        Assert.Equal("52", hud.thrustIndicatorText.text);
        Assert.Equal(37 / 255f, hud.thrustIndicatorText.color.r, 3);
        Assert.Equal(-72.2f, hud.Horizon.transform.localPosition.y, 1);
        Assert.Equal(hud.Horizon.transform.localPosition.y, hud.SimpleHorizon.transform.localPosition.y);
        // A 20° roll shows as 340 on the pitch ladder and roll indicator, the roll negated and
        // wrapped into 0 to 360.
        Assert.Equal(340f, hud.PitchLadder.transform.eulerAngles.z, 2);
        Assert.Equal(340f, hud.RollIndicator.transform.eulerAngles.z, 2);
        // The sprites follow the flags: burner and wings from those set above, gear and hook from
        // the default gear-down, hook-up state.
        Assert.Equal(hud.BurnerActiveSprite, hud.BurnerSprite.sprite);
        Assert.Equal(hud.WingsSweptSprite, hud.WingsSprite.sprite);
        Assert.Equal(hud.GearActiveSprite, hud.GearSprite.sprite);
        Assert.Equal(hud.HookInactiveSprite, hud.HookSprite.sprite);
        // With the wings swept, the FourThree layout's prompt offers to extend them.
        Assert.Equal("TAP TO EXTEND WINGS", s.FourThreeDisplays.SweepInstText.text);
    }

    [Fact]
    public void J16_AoAIsTheMeanOf20FramesClampedAndMovesTheFlightPathMarker()
    {
        MissionsScene s = Started();
        s.X12B.transform.eulerAngles = new Vector3(-8, 0, 0);
        s.Body.velocity = new Vector3(0, 0, 100);
        Host.RunFrames(4);
        Assert.Equal("8.4", s.Displays.AngleofAttackText.text);
        // Each 20-frame run fills the averaging window with the new attitude, so the reading after
        // it reflects that attitude alone.
        Host.RunFrames(20);
        Assert.Equal("40.0", s.Displays.AngleofAttackText.text);
        Assert.Equal(-100f, s.Displays.FlightPath, 1);

        s.X12B.transform.eulerAngles = new Vector3(-40, 0, 0);
        Host.RunFrames(20);
        Assert.Equal("60.0", s.Displays.AngleofAttackText.text);
        s.X12B.transform.eulerAngles = new Vector3(30, 0, 0);
        Host.RunFrames(20);
        Assert.Equal("-30.0", s.Displays.AngleofAttackText.text);
        Assert.Equal(80f, s.Displays.FlightPathVector.transform.localPosition.y, 1);
    }

    [Fact]
    public void J16_ThrustRedAbove100AndZeroWhenFuelIsOut()
    {
        MissionsScene s = Started();
        // Full throttle reads 105, over 100, and turns the text red with r 1 and g 0.
        s.X12B.ThrottleValue = 1f;
        Host.RunFrames(1);
        Assert.Equal("105", s.Displays.thrustIndicatorText.text);
        Assert.Equal((1f, 0f), (s.Displays.thrustIndicatorText.color.r, s.Displays.thrustIndicatorText.color.g));

        // With no fuel the thrust reads 0 and the arm rests at 260 degrees.
        s.X12B.FuelLevel = 0;
        Host.RunFrames(1);
        Assert.Equal("0", s.Displays.thrustIndicatorText.text);
        Assert.Equal(260f, s.Displays.thrustIndicatorArm.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void J17_ToggleCameraCyclesChaseCockpitAndOrbitWithTheirOverlays()
    {
        MissionsScene s = Started();
        CameraController c = s.Cameras;
        // Start-up is the chase view: camera 0 on with the simple pitch ladder, no instruments bar
        // and no full ladder.
        Assert.True(c.AircraftCameras[0].GetComponent<Camera>().enabled && c.SimplePitchLadder.activeSelf);
        Assert.False(c.AircraftCameras[1].GetComponent<Camera>().enabled || c.InstrumentsBar.activeSelf || c.FullPitchLadder.activeSelf);

        // In the cockpit view, one frame after the toggle, the forward-vector alphas take the
        // nozzle slider values 0.3 and 0.6.
        c.NozzleSlider.value = 0.3f;
        c.FourThreeNozzleSlider.value = 0.6f;
        c.ToggleCamera();
        Host.RunFrames(1);
        Assert.Equal("COCKPIT CAMERA", c.CameraLabel.text);
        Assert.True(c.FullPitchLadder.activeSelf && c.FourThreeRollIndicator.activeSelf && c.FlightPathVector.activeSelf);
        Assert.Equal((0.3f, 0.6f), (c.ForwardVector.color.a, c.FourThreeForwardVector.color.a));

        // Orbit hides the HUD and compass, shows the instruments bar and touch-and-drag prompt,
        // disables the directional buttons and dims their images to alpha 0.5; the prompt is gone
        // after 1.1 s.
        c.ToggleCamera();
        Assert.Equal("ORBIT CAMERA", c.FourThreeCameraLabel.text);
        Assert.True(c.InstrumentsBar.activeSelf && c.FourThreeTouchandDragPrompt.activeSelf);
        Assert.False(c.HUD.activeSelf || c.NavCompass.activeSelf || c.CameraDirectionalControls[1].GetComponent<Button>().interactable);
        Assert.Equal(0.5f, c.FourThreeCameraDirectionalControls[2].GetComponent<Image>().color.a);
        Host.RunSeconds(1.1f);
        Assert.False(c.TouchandDragPrompt.activeSelf);

        // A third toggle wraps back to chase and restores its overlays and buttons; the
        // forward-vector alpha returns to 1 one frame later.
        c.ToggleCamera();
        Assert.Equal(("CHASE CAMERA", "CHASE CAMERA"), (c.CameraLabel.text, c.FourThreeCameraLabel.text));
        Assert.True(c.AircraftCameras[0].GetComponent<Camera>().enabled && c.SimplePitchLadder.activeSelf && c.FourThreeHUD.activeSelf);
        Assert.False(c.AircraftCameras[2].GetComponent<Camera>().enabled || c.FullPitchLadder.activeSelf);
        Assert.True(c.CameraDirectionalControls[0].GetComponent<Button>().interactable && c.CameraDirectionalControlsActive[0].activeSelf);
        Host.RunFrames(1);
        Assert.Equal(1f, c.ForwardVector.color.a);
    }

    [Fact]
    public void J17_ShipAndAirStationTowerCamerasShowOnlyTheInstrumentsBar()
    {
        MissionsScene s = Started();
        CameraController c = s.Cameras;
        // Retagging cameras 1 and 2 turns those slots into tower views, labelled from the tag and
        // limited to the instruments bar, with directional controls off and, at the second, no
        // engine instruments.
        c.AircraftCameras[1].tag = "AmbitionCamera";
        c.AircraftCameras[2].tag = "TowerCamera";
        c.ToggleCamera();
        Assert.Equal(("AMBITION TOWER CAM", "AMBITION TOWER CAM"), (c.CameraLabel.text, c.FourThreeCameraLabel.text));
        Assert.True(c.InstrumentsBar.activeSelf && c.FourThreeInstrumentsBar.activeSelf);
        Assert.False(c.HUD.activeSelf || c.TouchandDragPrompt.activeSelf || c.CameraDirectionalControlsActive[0].activeSelf);
        c.ToggleCamera();
        Assert.Equal("NAS PCOLA TOWER CAM", c.FourThreeCameraLabel.text);
        Assert.False(c.FourThreeCameraDirectionalControls[0].GetComponent<Button>().interactable || c.EngineInstruments.activeSelf);
    }

    [Fact]
    public void J17_ChangeCameraSwitchesChaseAndCockpitDirectionalViews()
    {
        MissionsScene s = Started();
        CameraController c = s.Cameras;
        // In chase mode ChangeCamera(2) switches to chase directional camera 2 with the
        // instruments bar, and index 0 returns to the main chase camera and HUD.
        c.ChangeCamera(2);
        Assert.True(c.ChaseDirectionalCameras[2].GetComponent<Camera>().enabled && c.InstrumentsBar.activeSelf && c.FourThreeCameraDirectionalControlsActive[2].activeSelf);
        Assert.False(c.AircraftCameras[0].GetComponent<Camera>().enabled || c.HUD.activeSelf);
        c.ChangeCamera(0);
        Assert.True(c.AircraftCameras[0].GetComponent<Camera>().enabled && c.HUD.activeSelf && c.CameraDirectionalControlsActive[0].activeSelf);
        Assert.False(c.ChaseDirectionalCameras[2].GetComponent<Camera>().enabled);

        // After toggling to cockpit, ChangeCamera uses the cockpit directional set, and index 0
        // returns to cockpit camera 1 with the full ladder and roll indicator.
        c.ToggleCamera();
        c.ChangeCamera(1);
        Assert.True(c.CockpitDirectionalCameras[1].GetComponent<Camera>().enabled && c.CameraDirectionalControlsActive[1].activeSelf);
        Assert.Equal(0, c.CurrentDirectionalCameraIndex);
        c.ChangeCamera(0);
        Assert.True(c.AircraftCameras[1].GetComponent<Camera>().enabled && c.FullPitchLadder.activeSelf && c.RollIndicator.activeSelf);
    }

    [Fact]
    public void J18_VaporConeBetweenMach095And1Below30000FeetOneAtATime()
    {
        // 0.97 × 661.47 knots / 1.943844 is about 330 m/s, Mach 0.97 at sea level, inside the 0.95
        // to 1 band.
        Aircraft x12 = Flying(new Vector3(0, 0, 0.97f * 661.47f / 1.943844f));
        TransonicVaporCone cone = MissionsScene.Add<TransonicVaporCone>("Cone", x12.gameObject);
        cone.VaporConePrefab.SetActive(false);
        Host.RunFrames(1);
        Assert.True(cone.HasVaporCone);
        // The only child is the spawned cone; 0.1 s later it has been destroyed and HasVaporCone
        // is false, and a frame after that a new cone is again the single child.
        GameObject first = cone.transform.Cast<Transform>().Single().gameObject;
        Host.RunSeconds(0.1f);
        Assert.True(first == null && !cone.HasVaporCone);
        Host.RunFrames(1);
        Assert.Single(cone.transform);
        Host.RunSeconds(0.1f);

        // 30001 ft in metres puts the aircraft just above 30000 feet, where no cone is expected.
        x12.transform.position = new Vector3(0, 30001 / 3.28084f, 0);
        Host.RunFrames(8);
        Assert.False(cone.HasVaporCone);
        x12.transform.position = Vector3.zero;
        // Mach 1.01 at sea level is above the band, so no cone appears.
        x12.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1.01f * 661.47f / 1.943844f);
        Host.RunFrames(8);
        Assert.False(cone.HasVaporCone);
    }

    [Fact]
    public void J19_WheelTouchesOnGroundTagsAndLeavesOnAnyExit()
    {
        WheelTouchingGround wheel = MissionsScene.Add<WheelTouchingGround>("Wheel");
        // Water does not count as ground while Vehicle does, and an exit with any tag clears
        // contact.
        wheel.gameObject.SendMessage("OnTriggerStay", Touching("Water"));
        Assert.False(wheel.IsTouching);
        wheel.gameObject.SendMessage("OnTriggerStay", Touching("Vehicle"));
        Assert.True(wheel.IsTouching);
        wheel.gameObject.SendMessage("OnTriggerExit", Touching("Water"));
        Assert.False(wheel.IsTouching);
    }

    /// <summary>
    /// Adds a DropOrdnance with two rounds and a prefab carrying a Rigidbody and OrdnanceCollision;
    /// the FourThree release button is turned off first so the frame run here shows it being
    /// re-enabled.
    /// </summary>
    DropOrdnance Armed(MissionsScene s)
    {
        DropOrdnance drop = s.X12B.gameObject.AddComponent<DropOrdnance>();
        Host.Fill(drop);
        drop.OrdnanceAmount = 2;
        drop.OrdnancePrefab.AddComponent<Rigidbody>();
        drop.OrdnancePrefab.AddComponent<OrdnanceCollision>();
        drop.OrdnancePrefab.SetActive(false);
        drop.fourThreeOrdnanceRelease.interactable = false;
        Host.RunFrames(1);
        return drop;
    }

    [Fact]
    public void J20_DropReleasesUntilEmptyAndRearmRestoresBothLayouts()
    {
        MissionsScene s = Started();
        DropOrdnance drop = Armed(s);
        Assert.True(drop.fourThreeOrdnanceRelease.interactable);
        Assert.Equal("RELEASE (2)", drop.fourThreeOrdnanceIndicator.text);

        // Each drop lowers the count shown as RELEASE (n) and plays the release audio; two frames
        // later the aircraft's newest child is the bomb, active and falling.
        drop.Drop();
        Assert.Equal("RELEASE (1)", drop.ordnanceIndicator.text);
        Assert.True(drop.OrdnanceAudio.isPlaying);
        Host.RunFrames(2);
        Transform bomb = s.X12B.transform.Cast<Transform>().Last();
        Assert.True(bomb.gameObject.activeSelf && bomb.GetComponent<Rigidbody>().velocity.y < 0);

        // Three drops against two rounds leave zero, not a negative count, and disable both
        // release buttons.
        drop.Drop();
        drop.Drop();
        Assert.Equal(0, drop.OrdnanceRemaining);
        Assert.False(drop.ordnanceRelease.interactable || drop.fourThreeOrdnanceRelease.interactable);

        // Entering the reload trigger refuels to 100 and restores the count of 2 and both release
        // buttons.
        ReloadAircraft reload = MissionsScene.Add<ReloadAircraft>("Reload");
        s.X12B.FuelLevel = 10;
        Host.RunFrames(1);
        reload.gameObject.SendMessage("OnTriggerEnter", s.X12B.gameObject.AddComponent<Collider>());
        Assert.Equal(100f, s.X12B.FuelLevel);
        Assert.Equal("RELEASE (2)", drop.ordnanceIndicator.text);
        Assert.True(drop.ordnanceRelease.interactable && drop.fourThreeOrdnanceRelease.interactable);
    }

    [Fact]
    public void J20_DropRefusedOnTheGroundAndBombRemovedOnFirstHit()
    {
        MissionsScene s = Started();
        DropOrdnance drop = Armed(s);
        // With a wheel on the ground Drop leaves the count at 2.
        s.LeftWheel.IsTouching = true;
        drop.Drop();
        Assert.Equal(2, drop.OrdnanceRemaining);

        s.LeftWheel.IsTouching = false;
        drop.Drop();
        Host.RunFrames(1);
        GameObject bomb = s.X12B.transform.Cast<Transform>().Last().gameObject;
        // The bomb still exists right after the collision call and is gone one frame later.
        bomb.SendMessage("OnCollisionEnter", new Collision());
        Assert.True(bomb != null);
        Host.RunFrames(1);
        Assert.True(bomb == null);
    }

    [Fact]
    public void J21_CompassCyclesTargetsWithWrapAndShowsDistanceAndBearing()
    {
        NavigationCompass compass = MissionsScene.Add<NavigationCompass>("Compass");
        compass.NavTargets = new[] { new GameObject("Carrier").transform, new GameObject("Tower").transform };
        compass.NavTargets[0].position = new Vector3(1852, 0, 1852);
        compass.NavTargets[1].position = new Vector3(-3704, 0, 0);
        Host.RunFrames(1);

        // From the origin, Carrier at (1852, 0, 1852) is √2 ≈ 1.41 nm away (1852 m per nm) on a
        // 45° bearing, shown as compass z 315; Tower at (-3704, 0, 0) is 2 nm due west, 270°,
        // shown as 90.
        compass.CycleNavTargets(0);
        Assert.Equal(("Carrier", "1.41 nm"), (compass.WaypointLabel.text, compass.DMEUIText.text));
        Assert.Equal(315f, compass.NavCompass.transform.eulerAngles.z, 1);
        // Stepping back from the first target wraps to the last, and stepping again wraps to the
        // first.
        compass.CycleNavTargets(-1);
        Assert.Equal(("Tower", "2.00 nm"), (compass.WaypointLabel.text, compass.DMEUIText.text));
        Assert.Equal(90f, compass.NavCompass.transform.eulerAngles.z, 1);
        compass.CycleNavTargets(-1);
        Assert.Equal("Carrier", compass.WaypointLabel.text);

        // Moving the aircraft to (1852, 0, 0) puts Carrier 1 nm due north, so the readout is 1.00
        // nm and compass z is 0.
        compass.X12.transform.position = new Vector3(1852, 0, 0);
        AppControls.TimeIndex = 60;
        Host.RunFrames(2);
        Assert.Equal("1.00 nm", compass.DMEUIText.text);
        Assert.Equal(0f, compass.NavCompass.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void J22_BuildingsFillTheTileNearTheTargetAndGoBeyondFourRenderDistances()
    {
        GenerateBuildings tile = MissionsScene.Add<GenerateBuildings>("Tile");
        // A 200 by 100 scale gives a tile spanning x from -100 to 100; 3 objects plus 2 trees make
        // 5 children.
        tile.transform.localScale = new Vector3(200, 1, 100);
        tile.PrefabArray = new[] { new GameObject("House") };
        tile.tree = new GameObject("Tree");
        tile.NumberObjects = 3;
        tile.NumberTrees = 2;
        tile.RenderDistance = 100;
        tile.target = new GameObject("Aircraft");
        // At x 399 the target is just inside four render distances of 100, that is 400.
        tile.target.transform.position = new Vector3(399, 0, 0);
        Host.RunFrames(1);
        Assert.Equal(5, tile.transform.Cast<Transform>().Count());
        Assert.All(tile.transform.Cast<Transform>(), t => Assert.InRange(t.position.x, -100, 100));

        AppControls.TimeIndex = 1;
        // At 401 the target is past 400, yet with TimeIndex 1 the tile stays populated; only with
        // TimeIndex 15 are the children removed.
        tile.target.transform.position = new Vector3(401, 0, 0);
        Host.RunFrames(1);
        Assert.True(tile.IsPopulated);
        AppControls.TimeIndex = 15;
        Host.RunFrames(1);
        Assert.False(tile.IsPopulated);
        Assert.Empty(tile.transform);
    }

    [Fact]
    public void J23_MoveTowardsTargetSlidesAtItsSpeedAndTurnsToTheTarget()
    {
        MoveTowardsTarget mover = MissionsScene.Add<MoveTowardsTarget>("Tug");
        mover.target = new GameObject("Target").transform;
        mover.target.position = new Vector3(100, 50, 0);
        // After 1 s the mover has gone 5 units along x, 5 units per second; with fixedAltitude it
        // keeps y at 0 despite the target's 50, and it faces +x, yaw 90.
        Host.RunSeconds(1f);
        Assert.Equal(5f, mover.transform.position.x, 2);
        Assert.Equal(0f, mover.transform.position.y);
        Assert.Equal(90f, mover.transform.eulerAngles.y, 1);

        mover.fixedAltitude = false;
        Host.RunFrames(1);
        Assert.True(mover.transform.position.y > 0);
    }

    [Fact]
    public void J24_WorkerAnimationPlaysRun()
    {
        var worker = new GameObject("Worker");
        worker.AddComponent<Animation>().AddClip("run", 1f);
        worker.AddComponent<WorkerAnimation>();
        // 30 frames give 0.5 s of clip time, matching a 1/60 s frame step.
        Host.RunFrames(30);
        Assert.True(worker.GetComponent<Animation>()["run"].enabled);
        Assert.Equal(0.5f, worker.GetComponent<Animation>()["run"].time, 2);
    }
}
