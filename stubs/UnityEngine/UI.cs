/*
 * Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events): Text, Image, Button,
 * Slider, InputField and Dropdown keep their values, and a changed value calls the listeners as
 * Unity's do. Not Unity's code: written from what src/ calls. Nothing is drawn.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray()) World.Guard(() => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        float min, max = 1f, current;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? (float)System.Math.Round(value) : value, min, max);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }

        string current = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get => current;
            set
            {
                if ((value ?? "") == current) return;
                current = value ?? "";
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public void AddOptions(List<OptionData> list) => options.AddRange(list);

        public int value
        {
            get => current;
            set
            {
                int v = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
