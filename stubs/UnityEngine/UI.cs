// Stand-in for Unity's UI components (UnityEngine.UI) and its ads package namespace: only what src/,
// stubs/Scenes.cs and the start use.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;

        /// <summary>What the scene wires to the button (Unity's onClick).</summary>
        public System.Action onClick;

        /// <summary>A player's press: calls onClick only when the button is interactable.</summary>
        public void Press()
        {
            if (interactable) onClick?.Invoke();
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

// PlayerController names this namespace but calls nothing in it.
namespace UnityEngine.Advertisements { }
