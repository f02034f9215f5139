// Stand-in for the Unity engine (not the engine itself): time, application, input, cameras, audio,
// animation, physics bodies and assets, with only the members that the game's scripts and the
// UnityFS replacement call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.LoadLevel(index);

        public static void Quit() => Host.QuitRequested = true;

        public static void OpenURL(string url) => Host.OpenedURL = url;
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log.Add(message?.ToString());

        public static void LogError(object message) => Host.Log.Add("Error: " + message);

        public static void LogException(Exception exception) => Host.Log.Add("Exception: " + exception);
    }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touchList.Length;

        public static Touch[] touches => (Touch[])touchList.Clone();

        public static Touch GetTouch(int index) => touchList[index];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine { }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && go.activeInHierarchy && camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) { }
    }

    public class AnimationState
    {
        public int layer;
        public bool enabled;
        public float time;
        public float speed = 1f;
        public float length;

        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    /// <summary>A playing state's time moves by speed × deltaTime each frame and is not clamped.</summary>
    public class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        /// <summary>Host call: a clip of the given length, as the scene's model carries it.</summary>
        public void AddClip(string name, float length) => states[name] = new AnimationState { length = length };

        internal void CopyClips(Animation original)
        {
            foreach (KeyValuePair<string, AnimationState> clip in original.states) AddClip(clip.Key, clip.Value.length);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            state.enabled = true;
            return true;
        }

        internal void Advance(float deltaTime)
        {
            if (!enabled) return;
            foreach (AnimationState state in states.Values)
                if (state.enabled) state.time += state.speed * deltaTime;
        }
    }

    /// <summary>No gravity and no collision detection: each physics step applies the forces added
    /// since the last one and moves the object by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        Vector3 force;

        public void AddRelativeForce(Vector3 relativeForce) => force = force + transform.rotation * relativeForce;

        internal void Step(float deltaTime)
        {
            velocity = velocity + force * (deltaTime / mass);
            force = Vector3.zero;
            transform.position = transform.position + velocity * deltaTime;
        }
    }

    public class Collider : Component { }

    public class Collision { }

    public static class Physics
    {
        /// <summary>Nothing to do: the stand-in detects no collisions.</summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Sprite : Object { }
}
