// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): only the members that the
// game's scripts call; the console's click, type and show reach them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        internal override string Describe() { return " \"" + text + "\""; }
    }

    public class Image : Component
    {
        public Sprite sprite;
        internal override string Describe() { return " [" + (sprite == null ? "no image" : sprite.name) + "]"; }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public class ButtonClickedEvent : UnityEvent { }
    }

    public class InputField : Component
    {
        /// <summary>
        /// Assigning text raises no onValueChanged here, unlike Unity's InputField, which fires
        /// that event when its text is set.
        /// </summary>
        public string text = "";
        internal override string Describe() { return " [input: " + text + "]"; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}
