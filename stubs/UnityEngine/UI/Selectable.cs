// Stand-in for the Unity engine (UnityEngine), which can't be had here: UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, Dropdown, InputField, ScrollRect) with their events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public partial class Selectable : UIBehaviour, IPointerDownHandler
    {
        public bool interactable { get; set; } = true;

        // Interactable itself and not blocked by a non-interactable CanvasGroup above it.
        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            // Every CanvasGroup above counts here, unlike Unity, which stops climbing at a group
            // with ignoreParentGroups set.
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
            {
                if (!group.interactable)
                {
                    return false;
                }
            }
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        // A press selects the control, so the one selected before gets Deselect.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                Select();
            }
        }
    }

    public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public partial class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                Press();
            }
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            Press();
        }

        void Press()
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public partial class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public partial class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        ToggleGroup m_Group;
        bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        // Switching on turns the others of the group off; the last one on of a group that doesn't
        // allow switching off stays on. A change notifies onValueChanged.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                // The group rules apply here whatever the group's state, unlike Unity, which
                // consults the group only while it is active and enabled.
                if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.AnyOtherToggleOn(this))
                {
                    return;
                }
                m_IsOn = value;
                if (value && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                InternalToggle();
            }
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            InternalToggle();
        }

        void InternalToggle()
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        /// <summary>
        /// This stub has no OnDisable, so a disabled toggle stays in its group, unlike Unity, where
        /// disabling removes it.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group != null)
            {
                m_Group.RegisterToggle(this);
            }
        }
    }

    public partial class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        // Turns off every other toggle of the group.
        public void NotifyToggleOn(Toggle toggle)
        {
            // A toggle outside the group is accepted here, unlike Unity, which throws
            // ArgumentException for it.
            foreach (Toggle other in toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }

        internal bool AnyOtherToggleOn(Toggle toggle)
        {
            return toggles.Exists(t => t != toggle && t.isOn);
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
        }

        internal void UnregisterToggle(Toggle toggle)
        {
            toggles.Remove(toggle);
        }
    }

    public partial class Slider : Selectable
    {
        public partial class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();

        float m_MinValue;
        float m_MaxValue = 1f;
        float m_Value;
        bool m_WholeNumbers;

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                m_WholeNumbers = value;
                Set(m_Value);
            }
        }

        // Clamped to minValue..maxValue (and rounded with wholeNumbers); a change notifies onValueChanged.
        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { Set(Mathf.Lerp(m_MinValue, m_MaxValue, value)); }
        }

        void Set(float input)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }
            if (newValue == m_Value)
            {
                return;
            }
            m_Value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }

    public partial class Scrollbar : Selectable
    {
        public partial class ScrollEvent : UnityEvent<float>
        {
        }

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        float m_Value;
        float m_Size = 0.2f;

        // Clamped to 0..1; a change notifies onValueChanged.
        public float value
        {
            get { return m_Value; }
            set
            {
                float newValue = Mathf.Clamp01(value);
                if (newValue == m_Value)
                {
                    return;
                }
                m_Value = newValue;
                onValueChanged.Invoke(newValue);
            }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }

    public partial class Dropdown : Selectable, IPointerClickHandler
    {
        public partial class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }

            public Sprite image { get; set; }
        }

        public partial class DropdownEvent : UnityEvent<int>
        {
        }

        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;

        public Text captionText { get; set; }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set
            {
                m_Options = value;
                RefreshShownValue();
            }
        }

        // Kept within the options' indices; a change shows the chosen text and notifies onValueChanged.
        public int value
        {
            get { return m_Value; }
            set
            {
                int newValue = Mathf.Clamp(value, 0, Mathf.Max(0, m_Options.Count - 1));
                if (newValue == m_Value)
                {
                    return;
                }
                m_Value = newValue;
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
            }
        }

        // A click opens the drop-down list, which only the renderer would show; choosing an item sets value.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public partial class InputField : Selectable, IDeselectHandler
    {
        public partial class OnChangeEvent : UnityEvent<string>
        {
        }

        public partial class SubmitEvent : UnityEvent<string>
        {
        }

        string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public int characterLimit { get; set; }

        // Cut to characterLimit when one is set; a change notifies onValueChanged.
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? "";
                if (characterLimit > 0 && newText.Length > characterLimit)
                {
                    newText = newText.Substring(0, characterLimit);
                }
                if (newText == m_Text)
                {
                    return;
                }
                m_Text = newText;
                onValueChanged.Invoke(m_Text);
            }
        }

        // Leaving the field ends the edit.
        public virtual void OnDeselect(BaseEventData eventData)
        {
            // Every deselect ends the edit here, unlike Unity, which sends onEndEdit only when the
            // field was being edited.
            onEndEdit.Invoke(m_Text);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public partial class ScrollRect : UIBehaviour
    {
        public partial class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        Vector2 m_Position;

        public RectTransform content { get; set; }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        // 0..1 on each axis; a change notifies onValueChanged.
        public Vector2 normalizedPosition
        {
            get { return m_Position; }
            set
            {
                // Only the pair is stored here. Content is never moved, the value is clamped and
                // the event is raised at once. In Unity, content moves, elastic scrolling can pass
                // 0..1, and onValueChanged is raised in LateUpdate.
                Vector2 newPosition = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (newPosition == m_Position)
                {
                    return;
                }
                m_Position = newPosition;
                onValueChanged.Invoke(m_Position);
            }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Position.y; }
            set { normalizedPosition = new Vector2(m_Position.x, value); }
        }
    }
}
