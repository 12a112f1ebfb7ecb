// Stand-in for Unity's UnityEngine.UI selectables (engine not available here): Selectable, Button, Slider, InputField and Scrollbar keep their values and raise their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        /// Interactable unless switched off here or by an enabled CanvasGroup on it or a parent.
        public virtual bool IsInteractable()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                }
            }
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// A tap: raises onClick when the button is active and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        /// Kept within the default range 0..1; a change raises onValueChanged.
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Math.Clamp(value, 0f, 1f);
                if (v != m_Value)
                {
                    m_Value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;
        public Text textComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// Setting it also shows it on the label (textComponent), as the field does while typing.
        public virtual string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
    }
}
