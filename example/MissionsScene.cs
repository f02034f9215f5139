using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that the missions scene holds, with the game's own classes, as the engine would
/// load them: the app controller with its screens, the X-12B and its systems, both HUD layouts, the
/// cameras and a two-step mission. Nothing here runs game logic; Host.RunFrames does.
/// </summary>
public class MissionsScene
{
    public static readonly string[] Clips = { "LowerOuterGear", "LowerMainGear", "HoverMode", "ExtendWings", "RaiseSpoilers", "LowerTailhook", "PitchUpDown" };

    public AppControls App;
    public Aircraft X12B;
    public Rigidbody Body;
    public WheelTouchingGround LeftWheel;
    public WheelTouchingGround RightWheel;
    public GameObject Model;
    public InitializeX12Animations Animations;
    public X12BSystems Systems;
    public X12BDisplays Displays;
    public X12BDisplays FourThreeDisplays;
    public CameraController Cameras;
    public MissionSequence Mission;

    /// <summary>A new object carrying T, its unset engine references filled as the scene's are.</summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        T component = go.AddComponent<T>();
        if (component is MonoBehaviour) Host.Fill(component);
        return component;
    }

    public static AppControls AddApp(float aspect = 16f / 9f)
    {
        var camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.aspect = aspect;
        var app = new GameObject("AppController") { tag = "AppController" };
        app.AddComponent<AudioSource>();
        AppControls controls = app.AddComponent<AppControls>();
        Host.Fill(controls);
        // The scene holds the app's screens hidden until a script shows them.
        foreach (GameObject screen in new[] { controls.Menu, controls.FourThreeMenu, controls.StartScreen, controls.FourThreeStartScreen, controls.CrashScreen, controls.FourThreeCrashScreen, controls.LoadingScreen })
            screen.SetActive(false);
        return controls;
    }

    public static MissionsScene Build(bool withMission = true)
    {
        var scene = new MissionsScene { App = AddApp() };

        scene.X12B = Add<Aircraft>("X-12B");
        GameObject aircraft = scene.X12B.gameObject;
        aircraft.tag = "PlayerAircraft";
        scene.Body = aircraft.AddComponent<Rigidbody>();
        scene.LeftWheel = scene.X12B.LeftWheelTouching = Add<WheelTouchingGround>("LeftWheel", aircraft);
        scene.RightWheel = scene.X12B.RightWheelTouching = Add<WheelTouchingGround>("RightWheel", aircraft);

        scene.Model = new GameObject("Model");
        scene.Model.transform.parent = aircraft.transform;
        Animation animation = scene.Model.AddComponent<Animation>();
        foreach (string clip in Clips) animation.AddClip(clip, 1f);
        scene.Model.AddComponent<AudioSource>();

        scene.Cameras = Add<CameraController>("Cameras");
        scene.Cameras.AircraftCameras = AddCameras(aircraft, "ChaseCamera", "CockpitCamera", "OrbitCamera");
        scene.Cameras.ChaseDirectionalCameras = AddCameras(aircraft, "ChaseDirectional", "ChaseDirectional", "ChaseDirectional");
        scene.Cameras.CockpitDirectionalCameras = AddCameras(aircraft, "CockpitDirectional", "CockpitDirectional", "CockpitDirectional");
        scene.Cameras.CameraDirectionalControls = AddControls("Direction");
        scene.Cameras.FourThreeCameraDirectionalControls = AddControls("FourThreeDirection");
        scene.Cameras.CameraDirectionalControlsActive = AddControls("DirectionActive");
        scene.Cameras.FourThreeCameraDirectionalControlsActive = AddControls("FourThreeDirectionActive");

        scene.Animations = scene.Model.AddComponent<InitializeX12Animations>();
        scene.Animations.X12B = scene.X12B;
        scene.Animations.CameraSettings = scene.Cameras;
        Host.Fill(scene.Animations);

        var systems = new GameObject("Systems").AddComponent<X12BSystems>();
        scene.Systems = systems;
        systems.X12B = scene.X12B;
        systems.X12Animations = scene.Animations;
        systems.X12Model = scene.Model;
        systems.RightStabilator = Add<ControlSurface>("RightStabilator", aircraft);
        systems.LeftStabilator = Add<ControlSurface>("LeftStabilator", aircraft);
        systems.RightAileron = Add<ControlSurface>("RightAileron", aircraft);
        systems.LeftAileron = Add<ControlSurface>("LeftAileron", aircraft);
        systems.RightWingAoA = Add<Wing>("RightWingAoA", aircraft);
        systems.LeftBrake = Add<WheelBrake>("LeftBrake", aircraft);
        systems.RightBrake = Add<WheelBrake>("RightBrake", aircraft);
        systems.LeftWheelTouching = scene.LeftWheel;
        systems.RightWheelTouching = scene.RightWheel;
        scene.Displays = AddDisplays("Displays", scene);
        scene.FourThreeDisplays = AddDisplays("FourThreeDisplays", scene);
        systems.X12Displays = scene.Displays;
        systems.fourThreeX12Displays = scene.FourThreeDisplays;
        Host.Fill(systems);

        if (withMission)
        {
            scene.Mission = new GameObject("Mission").AddComponent<MissionSequence>();
            MissionStep takeOff = AddStep(scene, "Accelerate past 200 kt");
            takeOff.StepInstructions = Panel("TakeOffInstructions");
            takeOff.FourThreeStepInstructions = Panel("FourThreeTakeOffInstructions");
            takeOff.StatusTrigger = takeOff.CheckAirspeedGreaterThan = true;
            takeOff.StatusAirspeed = 200;
            MissionStep climb = AddStep(scene, "Climb through 10000 ft");
            climb.StatusTrigger = climb.CheckAltitudeGreaterThan = true;
            climb.StatusAltitude = 10000;
            scene.Mission.MissionSteps = new[] { takeOff.gameObject, climb.gameObject };
        }
        return scene;
    }

    static AircraftCamera[] AddCameras(GameObject aircraft, params string[] tags)
    {
        var cameras = new AircraftCamera[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            cameras[i] = Add<AircraftCamera>(tags[i] + i, aircraft);
            // The directional cameras stay off until ChangeCamera turns one on.
            cameras[i].gameObject.AddComponent<Camera>().enabled = !tags[i].EndsWith("Directional");
            cameras[i].tag = tags[i];
        }
        return cameras;
    }

    /// <summary>A panel that the scene holds hidden until a script shows it.</summary>
    public static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    static GameObject[] AddControls(string name)
    {
        var controls = new GameObject[3];
        for (int i = 0; i < controls.Length; i++)
        {
            controls[i] = Add<Image>(name + i).gameObject;
            controls[i].AddComponent<Button>();
        }
        return controls;
    }

    static X12BDisplays AddDisplays(string name, MissionsScene scene)
    {
        var displays = new GameObject(name).AddComponent<X12BDisplays>();
        displays.X12B = scene.X12B;
        displays.Systems = scene.Systems;
        Host.Fill(displays);
        return displays;
    }

    static MissionStep AddStep(MissionsScene scene, string name)
    {
        var step = new GameObject(name).AddComponent<MissionStep>();
        step.gameObject.SetActive(false);
        step.transform.parent = scene.Mission.transform;
        step.AppController = scene.App;
        step.X12 = scene.X12B;
        step.CameraSettings = scene.Cameras;
        return step;
    }
}
