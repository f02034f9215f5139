/*
 * Exercises the game's app scripts (start screen, menus, pausing, scene loads, links, crash
 * handling, world boundary, menu music and object activation) by adding objects through
 * MissionsScene, advancing Host by a set number of frames or seconds, and asserting on object
 * state, Time.timeScale, AudioListener.pause and what Host recorded. Most tests begin from
 * StartedApp. Detector and Boundary wire up the crash and boundary fixtures around an aircraft
 * made by Flying. Tests that change level give Host.BuildScene a callback that adds the new
 * scene's objects. Comparisons such as app == null use Object's ==, which treats a destroyed
 * object as null.
 */
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void J1_SceneStartOpensStartScreenWithTimeStoppedAndToggleClosesIt()
    {
        AppControls app = MissionsScene.AddApp(4f / 3f);
        app.PreventSleepTimeout = true;
        Host.RunFrames(1);

        // A 4:3 aspect (about 1.33) is expected to give HDAspect false, while the 16:10 aspect
        // (1.6) in the next test gives true.
        Assert.False(app.HDAspect);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(app.StartScreenOpen && app.StartScreen.activeSelf && app.FourThreeStartScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);

        // No frame is run here: the toggle alone must close both screens and restore time and
        // audio.
        app.ToggleStartScreen();
        Assert.False(app.StartScreen.activeSelf || app.FourThreeStartScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void J1_StartScreenPausesThroughAppAndResolutionPicksCanvas()
    {
        AppControls app = MissionsScene.AddApp(16f / 10f);
        // With the app's own start screen off, the pause can only come from the separate
        // StartScreen calling its AppController.
        app.UseStartScreen = false;
        StartScreen startScreen = MissionsScene.Add<StartScreen>("StartScreen");
        startScreen.AppController = app;
        ResolutionControl resolution = MissionsScene.Add<ResolutionControl>("Resolution");
        Host.RunFrames(1);

        Assert.True(app.HDAspect && app.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(resolution.SixteenNineCanvas.activeSelf);
        Assert.False(resolution.FourThreeCanvas.activeSelf);

        Camera.main.aspect = 4f / 3f;
        // A fresh ResolutionControl is added so that its first frame sees the 4:3 aspect. The
        // first one had already picked the 16:9 canvas.
        ResolutionControl fourThree = MissionsScene.Add<ResolutionControl>("Resolution");
        Host.RunFrames(1);
        Assert.True(fourThree.FourThreeCanvas.activeSelf);
        Assert.False(fourThree.SixteenNineCanvas.activeSelf);
    }

    [Fact]
    public void J2_ToggleMenuOpensBothMenusPausedAndClosesResumed()
    {
        AppControls app = StartedApp();

        app.ToggleMenu();
        Assert.True(app.MenuOpen && app.IsPaused && app.Menu.activeSelf && app.FourThreeMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // A second toggle must undo everything, with timeScale back to 1 rather than left at 0.
        app.ToggleMenu();
        Assert.False(app.MenuOpen || app.IsPaused || app.Menu.activeSelf || app.FourThreeMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J3_SceneSelectShowsLoadingScreenAndLoadsAfterItsWaitEvenWhenPaused()
    {
        AppControls app = StartedApp();
        // Pausing first sets timeScale to 0, so the single frame below shows that the load's wait
        // still ends while time is stopped.
        app.PauseGame();

        app.SceneSelect(4);
        Assert.True(app.LoadingScreen.activeSelf);
        Host.RunFrames(1);
        Assert.Equal(4, Application.loadedLevel);
        // The old scene's app is expected to be destroyed by the load, so it compares equal to
        // null.
        Assert.True(app == null);
    }

    [Fact]
    public void J3_EscapeGoesBackToScene0ExceptFrom0And3AndQuitsOn0()
    {
        AppControls app = StartedApp();
        Host.PressKey(KeyCode.Escape);
        // On level 0, Escape must ask to quit within two frames instead of loading a level.
        Host.RunFrames(2);
        Assert.True(Host.QuitRequested);

        foreach (int level in new[] { 3, 2 })
        {
            // The first part of the test left QuitRequested true, so it is cleared before each
            // level is checked.
            Host.QuitRequested = false;
            Application.LoadLevel(level);
            // Each loaded scene gets an app without the start screen, so time is not stopped when
            // Escape is pressed.
            Host.BuildScene = n => MissionsScene.AddApp().UseStartScreen = false;
            Host.RunFrames(1);
            Host.PressKey(KeyCode.Escape);
            Host.RunFrames(3);
            Assert.False(Host.QuitRequested);
            // Level 3 is expected to stay where it is and level 2 to go back to 0, neither asking
            // to quit.
            Assert.Equal(level == 3 ? 3 : 0, Application.loadedLevel);
        }
    }

    [Fact]
    public void J3_ResetLevelReloadsMutedAndLoadSceneActivatesMissionInNewScene()
    {
        AppControls app = StartedApp();
        LoadingScreenIndex index = MissionsScene.Add<LoadingScreenIndex>("LoadingScreenIndex");
        Host.RunFrames(1);
        app.ResetLevel();
        Host.RunFrames(1);
        // The reload must destroy the app and leave audio paused.
        Assert.True(app == null && AudioListener.pause);

        MissionsList missions = null;
        Host.BuildScene = level =>
        {
            AppControls loaded = MissionsScene.AddApp();
            missions = loaded.MissionsListing = MissionsScene.Add<MissionsList>("Missions");
            missions.MissionsArray = new[] { new GameObject("Mission0"), new GameObject("Mission1") };
            foreach (GameObject mission in missions.MissionsArray) mission.SetActive(false);
        };
        // LoadScene(1) is expected to load level 2 and activate MissionsArray[1], leaving
        // MissionsArray[0] off, because the callback starts both missions inactive.
        MissionsScene.Add<SceneManager>("SceneManager").LoadScene(1);
        Host.RunFrames(2);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(missions.MissionsArray[1].activeSelf);
        Assert.False(missions.MissionsArray[0].activeSelf);
        // The LoadingScreenIndex added before the reload must still exist after both loads.
        Assert.True(index != null);

        MissionsScene.Add<LoadSim>("LoadSim");
        Host.RunFrames(1);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void J4_LinksOpenTheirAddress()
    {
        AppControls app = StartedApp();
        // A plain link is passed through unchanged, while a video id becomes a YouTube embed
        // address with a query string.
        app.OpenURL("https://example.org/x12b");
        Assert.Equal("https://example.org/x12b", Host.OpenedURL);
        app.OpenYouTube("abc");
        Assert.StartsWith("https://www.youtube.com/embed/abc?", Host.OpenedURL);
    }

    [Fact]
    public void J5_CrashShowsBothScreensAndPausesAfterOneSecond()
    {
        AppControls app = StartedApp();
        app.Crash();
        Assert.True(app.IsCrashed && app.CrashScreen.activeSelf && app.FourThreeCrashScreen.activeSelf);
        // The crash pause has a one-second delay: not paused at 0.9 s, paused with audio muted by
        // 1.1 s.
        Host.RunSeconds(0.9f);
        Assert.False(app.IsPaused);
        Host.RunSeconds(0.2f);
        Assert.True(app.IsPaused && AudioListener.pause);
        Assert.Equal(0f, Time.timeScale);

        app.ReturnVolume();
        Assert.False(AudioListener.pause);
    }

    /// <summary>
    /// Wires a CrashDetection to the app and aircraft and runs one frame before it gets any contact
    /// message.
    /// </summary>
    CrashDetection Detector(AppControls app, Aircraft x12)
    {
        CrashDetection detection = MissionsScene.Add<CrashDetection>("CrashDetection");
        detection.AppController = app;
        detection.X12B = x12;
        Host.RunFrames(1);
        return detection;
    }

    [Fact]
    public void J5_CrashDetectionCrashesOnGroundTagsOnlyWithoutLimits()
    {
        AppControls app = StartedApp();
        CrashDetection detection = Detector(app, Flying(Vector3.zero));

        detection.gameObject.SendMessage("OnTriggerEnter", Touching("MissionTrigger"));
        Assert.False(app.IsCrashed);
        foreach (string tag in new[] { "Terrain", "Structure", "Vehicle" })
        {
            // IsCrashed is cleared before each tag so that every ground tag has to cause the crash
            // by itself.
            app.IsCrashed = false;
            detection.gameObject.SendMessage("OnTriggerEnter", Touching(tag));
            Assert.True(app.IsCrashed);
        }
    }

    [Fact]
    public void J5_CrashDetectionSpeedLimitsWithWheelsOffOrOnTheGround()
    {
        AppControls app = StartedApp();
        // Read as m/s, this velocity gives Aircraft about 194.6 knots and -984 ft/min, inside the
        // 250-knot and -1200 ft/min limits below, so touching Terrain must not crash.
        Aircraft x12 = Flying(new Vector3(0, -5, 100));
        x12.LeftWheelTouching = MissionsScene.Add<WheelTouchingGround>("LeftWheel");
        CrashDetection detection = Detector(app, x12);
        detection.ConsiderVertSpeed = true;
        detection.VertSpeed = -1200;
        detection.ConsiderAirspeed = true;
        detection.Airspeed = 250;

        detection.gameObject.SendMessage("OnTriggerEnter", Touching("Terrain"));
        Assert.False(app.IsCrashed);

        // The new velocity gives about 292 knots and -1969 ft/min, past both limits, yet a
        // touching wheel must still prevent the crash.
        x12.GetComponent<Rigidbody>().velocity = new Vector3(0, -10, 150);
        x12.LeftWheelTouching.IsTouching = true;
        // A frame is run so that Aircraft.Update refreshes its speed, climb rate and WheelsContact
        // before the next contact.
        Host.RunFrames(1);
        detection.gameObject.SendMessage("OnTriggerEnter", Touching("Terrain"));
        Assert.False(app.IsCrashed);

        x12.LeftWheelTouching.IsTouching = false;
        Host.RunFrames(1);
        detection.gameObject.SendMessage("OnTriggerEnter", Touching("Terrain"));
        Assert.True(app.IsCrashed);
        // 1.2 s passes the one-second delay before the crash pauses the game.
        Host.RunSeconds(1.2f);
        Assert.True(app.IsPaused);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Puts the aircraft made by Flying at the given x distance, with a warning at 900 and the
    /// boundary at 1000, then runs two frames. Later steps find that aircraft by its PlayerAircraft
    /// tag.
    /// </summary>
    WorldBoundary Boundary(AppControls app, bool proximity, float distance)
    {
        Flying(Vector3.zero).transform.position = new Vector3(distance, 0, 0);
        WorldBoundary boundary = MissionsScene.Add<WorldBoundary>("Boundary");
        boundary.proximity = proximity;
        boundary.warningDistance = 900;
        boundary.boundaryDistance = 1000;
        AppControls.TimeIndex = 58;
        Host.RunFrames(2);
        return boundary;
    }

    [Fact]
    public void J5_WorldBoundaryWarnsInItsBandAndCrashesPastIt()
    {
        AppControls app = StartedApp();
        // At 950 the aircraft is between 900 and 1000, so the warnings show but it has not
        // crashed.
        WorldBoundary boundary = Boundary(app, false, 950);
        Assert.True(boundary.warningText.activeSelf && boundary.fourThreeWarningText.activeSelf);
        Assert.False(app.IsCrashed);

        GameObject.FindGameObjectWithTag("PlayerAircraft").transform.position = new Vector3(1001, 0, 0);
        // UpdateDistance is called directly, so no frame has to run to see the new position: 1001
        // is past the boundary of 1000.
        boundary.UpdateDistance();
        Assert.True(app.IsCrashed);

        GameObject.FindGameObjectWithTag("PlayerAircraft").transform.position = new Vector3(100, 0, 0);
        boundary.UpdateDistance();
        Assert.False(boundary.warningText.activeSelf || boundary.fourThreeWarningText.activeSelf);
    }

    [Fact]
    public void J5_WorldBoundaryProximityModeWarnsAndCrashesInside()
    {
        AppControls app = StartedApp();
        // In proximity mode the check is reversed. At 2000 the aircraft is farther than both
        // distances, so no warning shows. Raising the warning to 3000 brings it inside the warning
        // range, and a boundary of 2500 crashes it.
        WorldBoundary boundary = Boundary(app, true, 2000);
        Assert.False(boundary.warningText.activeSelf || app.IsCrashed);

        boundary.warningDistance = 3000;
        boundary.UpdateDistance();
        Assert.True(boundary.warningText.activeSelf && boundary.fourThreeWarningText.activeSelf);
        Assert.False(app.IsCrashed);

        boundary.boundaryDistance = 2500;
        boundary.UpdateDistance();
        Assert.True(app.IsCrashed);
    }

    [Fact]
    public void J6_MenuMusicPlaysSurvivesLoadsAndKillMusicStopsAndRestartsIt()
    {
        var music = new GameObject("MenuMusic") { tag = "MenuMusic" };
        AudioSource source = music.AddComponent<AudioSource>();
        music.AddComponent<MenuMusic>();
        // The music must be playing as soon as the components are added, before any frame runs.
        Assert.True(source.isPlaying);

        GameObject copy = null;
        Host.BuildScene = level =>
        {
            copy = new GameObject("MenuMusic") { tag = "MenuMusic" };
            copy.AddComponent<AudioSource>();
            copy.AddComponent<MenuMusic>();
        };
        Application.LoadLevel(1);
        Host.RunFrames(2);
        Assert.True(music != null && MenuMusic.instance.gameObject == music);
        // After the load the first MenuMusic is kept as the instance and the new scene's duplicate
        // is destroyed.
        Assert.True(copy == null);

        KillMusic kill = MissionsScene.Add<KillMusic>("KillMusic");
        Host.RunFrames(1);
        Assert.False(source.isPlaying);
        AudioListener.pause = true;
        // StartMusic must resume playback and also clear the paused listener set just before.
        kill.StartMusic();
        Assert.True(source.isPlaying);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void J7_ManageActivatedObjectsActivatesThenDeactivatesItsLists()
    {
        var shown = new GameObject("Shown");
        shown.SetActive(false);
        var hidden = new GameObject("Hidden");
        var both = new GameObject("Both");
        both.SetActive(false);
        ManageActivatedObjects manager = MissionsScene.Add<ManageActivatedObjects>("Manager");
        manager.ActivateObjects = new[] { shown, both };
        manager.DeactivateObjects = new[] { hidden, both };
        Host.RunFrames(1);
        Assert.True(shown.activeSelf);
        // Both is on both lists and ends inactive, so deactivation runs after activation.
        Assert.False(hidden.activeSelf || both.activeSelf);
    }
}
