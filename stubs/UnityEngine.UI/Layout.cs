// Stand-in for Unity's UnityEngine.UI ScrollRect and HorizontalLayoutGroup (engine not available here): they keep their values; no layout is computed.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private Vector2 m_Position = new Vector2(0f, 1f);
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        /// Scroll position, 0 = bottom and 1 = top; a change raises onValueChanged.
        public float verticalNormalizedPosition
        {
            get { return m_Position.y; }
            set
            {
                if (value != m_Position.y)
                {
                    m_Position = new Vector2(m_Position.x, value);
                    onValueChanged.Invoke(m_Position);
                }
            }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
