// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            _calls += call;
        }

        public void Invoke()
        {
            _calls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> _calls;

        public void AddListener(UnityAction<T0> call)
        {
            _calls += call;
        }

        public void Invoke(T0 arg0)
        {
            _calls?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text;
        public Font font;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Keeps its value between minValue and maxValue, rounded where wholeNumbers is set; listeners
    /// hear only of changes.
    /// </summary>
    public class Slider : Component
    {
        float _value;
        /// <summary>
        /// Changing minValue or maxValue leaves the current value as it is in this stub, unlike
        /// Unity, which clamps the value again whenever a bound is set.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return _value; }
            set
            {
                // Math.Clamp throws when minValue exceeds maxValue, unlike Unity's Mathf.Clamp,
                // which does not throw.
                float kept = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                {
                    kept = MathF.Round(kept);
                }
                if (kept != _value)
                {
                    _value = kept;
                    onValueChanged.Invoke(kept);
                }
            }
        }
    }

    /// <summary>
    /// Listeners hear only of changes to the text.
    /// </summary>
    public class InputField : Component
    {
        string _text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
