// Stand-in for Unity's Scrollbar and Slider (UnityEngine.UI): a value in 0..1 moved by dragging, with onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
    {
        [SerializeField] float m_Value;
        [SerializeField] float m_Size = 0.2f;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v != m_Value)
                {
                    m_Value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        /// Left to right: the handle follows the pointer over the part of the bar it can travel.
        public virtual void OnDrag(PointerEventData eventData)
        {
            float travel = ((RectTransform)transform).rect.width * (1 - size);
            if (IsActive() && IsInteractable() && travel > 0)
            {
                value += eventData.delta.x / travel;
            }
        }
    }

    public class Slider : Selectable
    {
    }
}
