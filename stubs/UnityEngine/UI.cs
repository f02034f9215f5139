// Stand-in for the Unity engine's UI and event system (not the engine itself), with only the members
// that the game's scripts call. A UI component's object gets a RectTransform.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => Host.PointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => Host.PointerOverUI;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content;
    }
}

// Imported by some scripts but never called.
namespace UnityStandardAssets.CrossPlatformInput { }
