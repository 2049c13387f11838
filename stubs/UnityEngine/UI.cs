// Stand-in for Unity's UI elements and events: values and listeners, no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T value);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (UnityAction<T> call in listeners.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float current;

        public float maxValue { get; set; } = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                // The lower bound is fixed at 0 here, while Unity's Slider clamps between its
                // settable minValue and maxValue.
                float clamped = System.Math.Clamp(value, 0, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        bool on;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }
}
