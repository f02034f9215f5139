using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the missions scene: builds its objects, runs frames while the
/// aircraft flies (the host sets the velocity and pose, as the flight model would), taps the
/// cockpit buttons once each and prints the HUD, the camera label and the mission step.
/// </summary>
public static class Program
{
    static MissionsScene scene;

    public static int Main()
    {
        scene = MissionsScene.Build();
        Host.RunFrames(1);
        Print("Scene start (start screen open, time stopped)");

        scene.App.ToggleStartScreen();
        scene.Body.velocity = new Vector3(0, 0, 80);
        Host.RunSeconds(1.1f);
        Print("Take-off roll at 80 m/s: the first step's instruction is up");

        scene.Mission.RemoveInstruction();
        scene.X12B.transform.eulerAngles = new Vector3(-10, 30, 0);
        scene.Body.velocity = Quaternion.Euler(-5, 30, 0) * new Vector3(0, 0, 150);
        scene.Systems.ThrottleSlider.value = 0.94f;
        scene.X12B.ThrottleValue = 0.94f;
        Host.RunSeconds(1f);
        Print("Climbing out at 150 m/s, heading 30");

        Tap("Gear up", scene.Systems.ToggleGear);
        Tap("Wings swept", scene.Systems.SweepWings);
        Tap("Hook down", scene.Systems.ToggleHook);
        Tap("Afterburner", scene.Systems.ToggleAfterburner);
        Tap("Camera", scene.Cameras.ToggleCamera);

        string[] faults = Host.Log.Where(line => line.StartsWith("Exception") || line.StartsWith("Error")).ToArray();
        foreach (string fault in faults) Console.WriteLine(fault);
        Console.WriteLine(faults.Length == 0 ? "No exception logged." : faults.Length + " faults logged.");
        return faults.Length == 0 ? 0 : 1;
    }

    static void Tap(string button, Action press)
    {
        press();
        // The throttle slider hands its value to the aircraft, as its On Value Changed does in the scene.
        scene.X12B.ThrottleValue = scene.Systems.ThrottleSlider.value;
        Host.RunSeconds(0.5f);
        Print("Tapped " + button);
    }

    static void Print(string moment)
    {
        X12BDisplays hud = scene.Displays;
        Console.WriteLine("== " + moment);
        Console.WriteLine($"   {hud.IBAirspeedUIText.text} | {hud.IBAltitudeUIText.text} | {hud.IBHeadingUIText.text} | {hud.IBClimbRateUIText.text}");
        Console.WriteLine($"   Mach {hud.MachNumberText.text} | AoA {hud.AngleofAttackText.text} | G {hud.GForceText.text} | {hud.fuelIndicatorText.text} | thrust {hud.thrustIndicatorText.text}");
        Console.WriteLine($"   {hud.BurnerSprite.sprite} | {hud.WingsSprite.sprite} | {hud.GearSprite.sprite} | {hud.HookSprite.sprite} | {hud.SweepInstText.text}");
        Console.WriteLine($"   {scene.Cameras.CameraLabel.text} | mission step {scene.Mission.GetStepsIndex() + 1} of {scene.Mission.MissionSteps.Length} | paused {scene.App.IsPaused}");
    }
}
