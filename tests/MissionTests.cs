/*
 * Drives MissionSequence and MissionStep through built scenes: Mission builds a sequence whose
 * steps are set up by delegates, and the tests move the aircraft, flip flags and run the host
 * clock to see which step is active. It covers instruction pauses and checklists, timed and status
 * steps, camera-gated instructions, the trigger components a step can wait on, the catapult hold
 * and the ring course. GetStepsIndex and each step object's activeSelf are the main observations,
 * and App.IsPaused shows when instructions are up.
 */
using System;
using UnityEngine;
using Xunit;
using static MissionsScene;

public class MissionTests : SceneTest
{
    /// <summary>The scene with a mission of the given steps, then a last step that never advances.</summary>
    static MissionsScene Mission(Action<MissionSequence> setUp, params Action<MissionStep>[] steps)
    {
        // Build(false) leaves start-up undone so the sequence can be replaced and configured
        // before Started runs it.
        MissionsScene s = MissionsScene.Build(false);
        s.Mission = new GameObject("Mission").AddComponent<MissionSequence>();
        // The extra slot holds a final step that gets no delegate and keeps only the shared
        // settings.
        s.Mission.MissionSteps = new GameObject[steps.Length + 1];
        for (int i = 0; i <= steps.Length; i++)
        {
            MissionStep step = new GameObject("Step" + i).AddComponent<MissionStep>();
            // Steps are made inactive and given the app, aircraft and camera references before
            // their delegate runs, so a delegate can override any of these, StatusTrigger
            // included.
            step.gameObject.SetActive(false);
            step.transform.parent = s.Mission.transform;
            step.AppController = s.App;
            step.X12 = s.X12B;
            step.CameraSettings = s.Cameras;
            step.StatusTrigger = true;
            if (i < steps.Length) steps[i](step);
            s.Mission.MissionSteps[i] = step.gameObject;
        }
        // setUp runs once all steps exist, so it can set sequence options such as the catapult.
        setUp?.Invoke(s.Mission);
        return Started(s);
    }

    [Fact]
    public void J25_MissionStartsOnItsFirstStepAndAdvancesWhenTheStepIsDone()
    {
        MissionsScene s = Started(MissionsScene.Build());
        GameObject[] steps = s.Mission.MissionSteps;
        Assert.True(steps[0].activeSelf);
        Assert.False(steps[1].activeSelf);
        // About a second into the step its instructions appear and pause the app.
        Host.RunSeconds(1.1f);
        Assert.True(s.App.IsPaused && steps[0].GetComponent<MissionStep>().StepInstructions.activeSelf);

        s.Mission.RemoveInstruction();
        Assert.False(s.App.IsPaused || steps[0].GetComponent<MissionStep>().FourThreeStepInstructions.activeSelf);
        // At 110 m/s, about 214 knots, the first step completes within two frames.
        s.Body.velocity = new Vector3(0, 0, 110);
        Host.RunFrames(2);
        Assert.Equal(1, s.Mission.GetStepsIndex());
        Assert.True(steps[1].activeSelf);
        Assert.False(steps[0].activeSelf);

        // NextStep on the last step deactivates it without moving the index past 1.
        s.Mission.NextStep();
        Assert.False(steps[1].activeSelf);
        Assert.Equal(1, s.Mission.GetStepsIndex());
    }

    [Fact]
    public void J26_InstructionsPauseAndClearShowsBothChecklistsThenTimedStepAdvances()
    {
        NavigationCompass compass = null;
        MissionsScene s = Mission(null, first =>
        {
            first.StepInstructions = Panel("Instructions");
            first.FourThreeStepInstructions = Panel("FourThreeInstructions");
            first.StepChecklist = Panel("Checklist");
            first.FourThreeStepChecklist = Panel("FourThreeChecklist");
            first.StatusTrigger = false;
            first.TimedTrigger = true;
            first.TimetoWait = 2;
            first.navCompass = compass = MissionsScene.Add<NavigationCompass>("Compass");
            first.fourThreeNavCompass = MissionsScene.Add<NavigationCompass>("FourThreeCompass");
            compass.NavTargets = first.fourThreeNavCompass.NavTargets = new[] { Panel("A").transform, Panel("B").transform };
            // NavCompassIndex 1 makes the compass show target B as soon as the step starts.
            first.NavCompassIndex = 1;
        }, second =>
        {
            second.StepInstructions = Panel("SecondInstructions");
            second.FourThreeStepInstructions = Panel("SecondFourThreeInstructions");
        });
        MissionStep step = s.Mission.MissionSteps[0].GetComponent<MissionStep>();
        Assert.Equal("B", compass.WaypointLabel.text);
        // The instructions come up between 0.9 and 1.1 s after the step starts.
        Host.RunSeconds(0.9f);
        Assert.False(s.App.IsPaused);
        Host.RunSeconds(0.2f);
        Assert.True(s.App.IsPaused && step.FourThreeStepInstructions.activeSelf);

        step.ClearInstruction();
        Assert.False(s.App.IsPaused || step.StepInstructions.activeSelf);
        Assert.True(step.StepChecklist.activeSelf && step.FourThreeStepChecklist.activeSelf);
        // The 2 s TimetoWait counts from ClearInstruction: 1.9 s later the index is still 0, and
        // at 2.1 s it is 1.
        Host.RunSeconds(1.9f);
        Assert.Equal(0, s.Mission.GetStepsIndex());
        Host.RunSeconds(0.2f);
        Assert.Equal(1, s.Mission.GetStepsIndex());
        // Leaving the step hides its checklists, and the second step's instructions pause the app
        // again.
        Assert.False(step.StepChecklist.activeSelf || step.FourThreeStepChecklist.activeSelf);
        Assert.True(s.App.IsPaused);
    }

    [Fact]
    public void J26_StatusStepsAdvanceOnAirspeedAltitudeGearHookBurnerWingsAndWheels()
    {
        // Each delegate sets one condition, and the extra final step stops the count at 10.
        MissionsScene s = Mission(null,
            step => { step.CheckAirspeedGreaterThan = true; step.StatusAirspeed = 100; step.StepChecklist = Panel("C"); step.FourThreeStepChecklist = Panel("D"); },
            step => { step.CheckAltitudeGreaterThan = true; step.StatusAltitude = 1000; },
            step => { step.CheckAirspeedLessThan = true; step.StatusAirspeed = 50; },
            step => { step.CheckAltitudeLessThan = true; step.StatusAltitude = 100; },
            step => step.CheckGear = true,
            step => step.CheckHookDown = true,
            step => step.CheckBurner = step.StatusBurner = true,
            step => step.CheckWings = step.StatusWings = true,
            step => step.CheckWheelsDown = step.StatusWheelsDown = true,
            step => step.CheckAirspeedGreaterThan = step.CheckLaunchedCat = true);
        MissionStep first = s.Mission.MissionSteps[0].GetComponent<MissionStep>();
        Assert.True(first.StepChecklist.activeSelf && first.FourThreeStepChecklist.activeSelf);
        Host.RunFrames(2);
        Assert.Equal(0, s.Mission.GetStepsIndex());

        // 60 m/s is about 117 knots, over the 100 threshold, which shows airspeed is compared in
        // knots since 60 alone would not pass.
        s.Body.velocity = new Vector3(0, 0, 60);
        Host.RunFrames(2);
        // 400 m is about 1312 ft (×3.28084), over 1000, so altitude is compared in feet.
        s.X12B.transform.position = new Vector3(0, 400, 0);
        Host.RunFrames(2);
        // 10 m/s is about 19 knots, under 50; the return to y 0 then passes the under-100 altitude
        // step.
        s.Body.velocity = new Vector3(0, 0, 10);
        Host.RunFrames(2);
        s.X12B.transform.position = Vector3.zero;
        Host.RunFrames(2);
        // The gear step, with the gear down by default, passes within 2.1 s rather than frames.
        Assert.Equal(4, s.Mission.GetStepsIndex());
        Host.RunSeconds(2.1f);
        Assert.Equal(5, s.Mission.GetStepsIndex());
        // The hook step waits: with the hook still up nothing changes in 1.1 s, and about 1.1 s
        // after lowering it passes.
        Host.RunSeconds(1.1f);
        Assert.Equal(5, s.Mission.GetStepsIndex());
        s.X12B.HookActive = true;
        Host.RunSeconds(1.1f);
        Assert.Equal(6, s.Mission.GetStepsIndex());
        s.X12B.BurnerActive = true;
        Host.RunFrames(2);
        s.X12B.WingsSwept = true;
        Host.RunFrames(2);
        Assert.Equal(8, s.Mission.GetStepsIndex());
        // One touching wheel passes the wheels-down step, and the last configured step, launched
        // from the catapult with StatusAirspeed unset, passes in the same three frames.
        s.LeftWheel.IsTouching = true;
        Host.RunFrames(3);
        Assert.Equal(10, s.Mission.GetStepsIndex());
    }

    [Fact]
    public void J26_CameraGatedStepShowsItsInstructionOnlyOnItsCameraAndUntriggeredStepAdvances()
    {
        // The first step checks camera index 0, the start camera, so its instructions show and
        // pause at once; the second checks index 1, which is not active, so nothing shows and the
        // app stays unpaused.
        MissionsScene s = Mission(null,
            step => { step.StepInstructions = Panel("Cockpit"); step.FourThreeStepInstructions = Panel("FourThreeCockpit"); step.CheckCamera = true; step.StatusTrigger = false; },
            step => { step.StepInstructions = Panel("Chase"); step.FourThreeStepInstructions = Panel("FourThreeChase"); step.CheckCamera = true; step.CameraIndex = 1; });
        MissionStep cockpit = s.Mission.MissionSteps[0].GetComponent<MissionStep>();
        Assert.True(s.App.IsPaused && cockpit.StepInstructions.activeSelf);
        // With StatusTrigger off and no other trigger, the cleared first step advances within two
        // frames.
        cockpit.ClearInstruction();
        Host.RunFrames(2);
        Assert.Equal(1, s.Mission.GetStepsIndex());
        Assert.False(s.Mission.MissionSteps[1].GetComponent<MissionStep>().StepInstructions.activeSelf || s.App.IsPaused);
    }

    [Fact]
    public void J27_StepAdvancesOnAnyOfItsTriggersIncludingAircraftStatus()
    {
        MissionTriggerGeneric zone = null, other = null;
        AircraftStatusTrigger status = null;
        MissionsScene s = Mission(null, step =>
        {
            step.StatusTrigger = false;
            step.ColliderTrigger = true;
            zone = MissionsScene.Add<MissionTriggerGeneric>("Zone");
            status = MissionsScene.Add<AircraftStatusTrigger>("Status");
            status.X12 = step.X12;
            // Once its launched-from-catapult check holds, the status trigger waits its 1 s
            // DelayTime, so the first step advances between 0.9 and 1.1 s.
            status.CheckLaunchedCat = status.DelayStep = true;
            status.DelayTime = 1;
            step.MissionTriggers = new MissionTrigger[] { zone, status };
        }, step =>
        {
            step.StatusTrigger = false;
            step.ColliderTrigger = true;
            step.MissionTriggers = new MissionTrigger[] { zone, other = Add<MissionTriggerGeneric>("Other") };
        });
        Host.RunSeconds(0.9f);
        Assert.Equal(0, s.Mission.GetStepsIndex());
        Host.RunSeconds(0.2f);
        Assert.Equal(1, s.Mission.GetStepsIndex());

        // The zone ignores a Vehicle-tagged collider but fires for the aircraft's collider; with
        // the zone and the other trigger entered, the second step advances.
        zone.gameObject.SendMessage("OnTriggerEnter", Touching("Vehicle"));
        Assert.False(zone.IsTriggered);
        Collider aircraft = s.X12B.gameObject.AddComponent<Collider>();
        zone.gameObject.SendMessage("OnTriggerEnter", aircraft);
        other.gameObject.SendMessage("OnTriggerEnter", aircraft);
        Assert.True(zone.IsTriggered);
        Host.RunFrames(2);
        Assert.Equal(2, s.Mission.GetStepsIndex());

        // The wheels trigger passes with the gear left as it started, while the burner and wings
        // triggers wait until those flags are true.
        AircraftStatusTrigger burner = Add<AircraftStatusTrigger>("Burner"), wings = Add<AircraftStatusTrigger>("Wings"), wheels = Add<AircraftStatusTrigger>("Wheels");
        burner.X12 = wings.X12 = wheels.X12 = s.X12B;
        burner.CheckBurner = burner.StatusBurner = wings.CheckWings = wings.StatusWings = wheels.CheckWheelsDown = true;
        Host.RunFrames(1);
        Assert.True(wheels.IsTriggered);
        Assert.False(burner.IsTriggered || wings.IsTriggered);
        s.X12B.BurnerActive = s.X12B.WingsSwept = true;
        Host.RunFrames(1);
        Assert.True(burner.IsTriggered && wings.IsTriggered);
    }

    [Fact]
    public void J27_GenericTriggerModesAndDelayedTrigger()
    {
        MissionsScene s = Started();
        Collider aircraft = s.X12B.gameObject.AddComponent<Collider>();
        MissionTriggerGeneric target = MissionsScene.Add<MissionTriggerGeneric>("Target");
        MissionTriggerGeneric gate = MissionsScene.Add<MissionTriggerGeneric>("Gate");
        MissionTriggerGeneric approach = MissionsScene.Add<MissionTriggerGeneric>("Approach");
        MissionTriggerGeneric landing = MissionsScene.Add<MissionTriggerGeneric>("Landing");
        target.TextTrigger = gate.TextTrigger = approach.TextTrigger = landing.TextTrigger = false;
        // Each trigger gets a single mode, with its text option off.
        target.TargetTrigger = gate.SpeedTrigger = approach.approachTrigger = landing.LandingTrigger = true;
        gate.X12B = landing.X12B = s.X12B;
        gate.TargetSpeed = 300;
        approach.approachDistance = 100;
        approach.transform.position = new Vector3(0, 0, 150);
        landing.LeftWheelTouching = s.LeftWheel;
        landing.RightWheelTouching = s.RightWheel;
        Host.RunFrames(1);

        // Target mode ignores the aircraft and fires for an Ordnance-tagged collider; the speed
        // gate fires only once speed is just over 300 knots, 300 / 1.943844 m/s plus 0.1.
        target.gameObject.SendMessage("OnTriggerEnter", aircraft);
        gate.gameObject.SendMessage("OnTriggerEnter", aircraft);
        Assert.False(target.IsTriggered || gate.IsTriggered);
        target.gameObject.SendMessage("OnTriggerEnter", Touching("Ordnance"));
        s.Body.velocity = new Vector3(0, 0, 300 / 1.943844f + 0.1f);
        gate.gameObject.SendMessage("OnTriggerEnter", aircraft);
        Assert.True(target.IsTriggered && gate.IsTriggered);

        AppControls.TimeIndex = 59;
        // At z 51 the aircraft is 99 m from the approach trigger at z 150, inside its 100 m
        // distance.
        s.X12B.transform.position = new Vector3(0, 0, 51);
        Host.RunFrames(3);
        Assert.True(approach.IsTriggered);

        // With both wheels down at 40 m/s, the landing trigger fires between 2.9 and 3.1 s later.
        s.Body.velocity = new Vector3(0, 0, 40);
        s.LeftWheel.IsTouching = true;
        landing.gameObject.SendMessage("OnTriggerStay", aircraft);
        s.RightWheel.IsTouching = true;
        landing.gameObject.SendMessage("OnTriggerStay", aircraft);
        Host.RunSeconds(2.9f);
        Assert.False(landing.IsTriggered);
        Host.RunSeconds(0.2f);
        Assert.True(landing.IsTriggered);

        MissionTrigger plain = MissionsScene.Add<MissionTrigger>("Plain");
        // DelayedTrigger runs as a coroutine and sets IsTriggered after its 1 s delay.
        plain.StartCoroutine(plain.DelayedTrigger(1f));
        Host.RunSeconds(1.1f);
        Assert.True(plain.IsTriggered);
    }

    [Fact]
    public void J28_CatapultHoldsTheAircraftUntilTheBurnerLaunchesItAndTheMissionWaitsItsDelay()
    {
        CatapultOps catapult = null;
        MissionsScene s = Mission(mission =>
        {
            // InitCatapult and the catapult's aircraft reference are set in setUp so the aircraft
            // starts attached.
            mission.InitCatapult = true;
            mission.catOps = catapult = MissionsScene.Add<CatapultOps>("Catapult");
            catapult.X12B = GameObject.FindGameObjectWithTag("PlayerAircraft").GetComponent<Aircraft>();
        },
            step => step.CheckAttachedCat = true,
            step => { step.CheckLaunchedCat = step.DelayStep = true; step.DelayTime = 2; });
        Assert.True(s.X12B.AttachedCat);
        // The catapult holds the aircraft: the 30 m/s set here is back to zero after three frames,
        // and the attached step has passed.
        s.Body.velocity = new Vector3(0, 0, 30);
        Host.RunFrames(3);
        Assert.Equal(1, s.Mission.GetStepsIndex());
        Assert.Equal(Vector3.zero.magnitude, s.Body.velocity.magnitude);

        // Lighting the burner releases the aircraft, and the next step's 2 s delay runs out
        // between 1.8 and 2.1 s later.
        s.Systems.ToggleAfterburner();
        Host.RunFrames(2);
        Assert.False(s.X12B.AttachedCat);
        Host.RunSeconds(1.8f);
        Assert.Equal(1, s.Mission.GetStepsIndex());
        Host.RunSeconds(0.3f);
        Assert.Equal(2, s.Mission.GetStepsIndex());
    }

    [Fact]
    public void J29_RingsRemovedWhenFlownThroughSpeedRingNeedsItsTriggerFinalRingReports()
    {
        StartedApp();
        Collider player = Touching("PlayerAircraft");
        MissionRingsController controller = MissionsScene.Add<MissionRingsController>("Controller");
        var rings = new MissionRingSuccess[3];
        for (int i = 0; i < rings.Length; i++)
        {
            var ring = new GameObject("Ring" + i);
            // Each ring is a MissionRingSuccess on a child under the controller's MissionRings,
            // linked back to that controller.
            ring.transform.parent = controller.MissionRings.transform;
            rings[i] = MissionsScene.Add<MissionRingSuccess>("Hoop", ring);
            rings[i].RingsController = controller;
        }
        rings[1].SpeedRing = true;
        rings[1].MissionTrigger = MissionsScene.Add<MissionTriggerGeneric>("SpeedGate");
        rings[2].tag = "FinalRing";
        Host.RunFrames(1);

        // A plain ring is gone by the frame after the player passes through, while the speed ring
        // stays because its trigger is not set.
        rings[0].gameObject.SendMessage("OnTriggerEnter", player);
        rings[1].gameObject.SendMessage("OnTriggerEnter", player);
        Host.RunFrames(1);
        Assert.True(rings[0] == null);
        Assert.True(rings[1] != null);
        // The final ring logs hits against all three rings: ring 0 and the final ring count, the
        // speed ring does not.
        rings[2].gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal("You hit 2 of 3", Host.Log[^1]);

        // With its trigger set, the speed ring is removed the frame after the player passes.
        rings[1].MissionTrigger.IsTriggered = true;
        rings[1].gameObject.SendMessage("OnTriggerEnter", player);
        Host.RunFrames(1);
        Assert.True(rings[1] == null);

        MissionRingFail fail = MissionsScene.Add<MissionRingFail>("Missed");
        Renderer renderer = fail.gameObject.AddComponent<Renderer>();
        // The fail ring ignores an Ordnance exit and turns red only when the player leaves it.
        fail.gameObject.SendMessage("OnTriggerExit", Touching("Ordnance"));
        Assert.Null(renderer.material);
        fail.gameObject.SendMessage("OnTriggerExit", player);
        Assert.Equal(fail.RedRing, renderer.material);
    }
}
