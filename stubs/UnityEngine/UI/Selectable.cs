// Stand-in for UnityEngine.UI's widgets: Selectable, Button, Toggle with ToggleGroup, Slider and
// Dropdown, and UnityEngine.CanvasGroup. Setting a value that changes fires the widget's event, as a user's change does. Nothing
// is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;

        [SerializeField]
        private bool m_IsOn;

        /// <summary>
        /// Turning a grouped toggle on turns the group's other toggles off first.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (value && group != null)
                {
                    group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        private void OnEnable()
        {
            if (group != null)
            {
                group.Register(this, true);
            }
        }

        private void OnDisable()
        {
            if (group != null)
            {
                group.Register(this, false);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        private readonly List<Toggle> _toggles = new List<Toggle>();

        internal void Register(Toggle toggle, bool active)
        {
            _toggles.Remove(toggle);
            if (active)
            {
                _toggles.Add(toggle);
            }
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in _toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1;

        [SerializeField]
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == clamped)
                {
                    return;
                }
                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();

        [SerializeField]
        private int m_Value;

        /// <summary>
        /// The chosen option's index, kept within the options.
        /// </summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                // With no options the upper end is -1, so the value becomes -1 and the event fires
                // if it changed; Unity's Dropdown ignores a value set while it has no options.
                int clamped = Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == clamped)
                {
                    return;
                }
                m_Value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        /// <summary>
        /// Opens the list of options, as a click on the dropdown does: a "Dropdown List" child.
        /// </summary>
        public void Show()
        {
            // This stub adds only an empty child and does not check that the dropdown is active
            // and interactable; Unity builds the list from the dropdown's template and adds a
            // blocker.
            if (transform.Find("Dropdown List") == null)
            {
                new GameObject("Dropdown List").transform.SetParent(transform, false);
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's CanvasGroup, this stub has no alpha, interactable or blocksRaycasts.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Lays its children out in a row (nothing is drawn).
    /// </summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
    }
}
