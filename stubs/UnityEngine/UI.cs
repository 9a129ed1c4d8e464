// Stand-in for the Unity engine's UI, not Unity itself: the widgets the game's scripts set and
// read; the host's tap on a button invokes its onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0f, 0f, 0f, 1f);
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>Kept within 0..1, as Unity's default slider keeps it.</summary>
    public class Slider : Component
    {
        private float current;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>A copy keeps none of the listeners added at run time.</summary>
        internal override Component Clone()
        {
            Button clone = (Button)base.Clone();
            clone.onClick = new ButtonClickedEvent();
            return clone;
        }
    }
}
