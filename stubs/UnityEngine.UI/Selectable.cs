// Stand-in for UnityEngine.UI selectables: hold values; value setters fire onValueChanged on a change.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float maxValue = 1f;
        float current;

        public virtual float value
        {
            get { return current; }
            set
            {
                // The lower bound is always 0 here, while Unity's Slider clamps between its
                // minValue and maxValue.
                value = Mathf.Clamp(value, 0f, maxValue);
                if (current == value)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public Text captionText;
        public Image captionImage;
        public List<OptionData> options = new List<OptionData>();
        int current;

        public int value
        {
            get { return current; }
            set
            {
                // No clamp to the options' range here, so any index is kept; Unity's Dropdown
                // clamps it to 0 through options.Count - 1.
                if (current == value)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }
    }
}
