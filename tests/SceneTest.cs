using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world: the engine stand-in's state is static.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Reset();
        AppControls.TimeIndex = 0;
        SceneManager.MissionSelected = false;
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
    }

    /// <summary>An app controller whose scene has started with the start screen closed.</summary>
    protected static AppControls StartedApp()
    {
        AppControls app = MissionsScene.AddApp();
        app.UseStartScreen = false;
        Host.RunFrames(1);
        return app;
    }

    /// <summary>The missions scene without its mission, started with the start screen closed.</summary>
    protected static MissionsScene Started(MissionsScene scene = null)
    {
        scene = scene ?? MissionsScene.Build(false);
        scene.App.UseStartScreen = false;
        Host.RunFrames(1);
        return scene;
    }

    /// <summary>A collider on an object with the tag, as the physics engine hands it to a trigger.</summary>
    protected static Collider Touching(string tag)
    {
        var collider = new GameObject(tag).AddComponent<Collider>();
        collider.tag = tag;
        return collider;
    }

    /// <summary>An aircraft tagged PlayerAircraft with its Rigidbody, flying at the given velocity.</summary>
    protected static Aircraft Flying(Vector3 velocity)
    {
        Aircraft x12 = MissionsScene.Add<Aircraft>("X-12B");
        x12.tag = "PlayerAircraft";
        x12.gameObject.AddComponent<Rigidbody>().velocity = velocity;
        return x12;
    }
}
