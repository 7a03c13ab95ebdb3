// Stand-in for Unity's ScrollRect (UnityEngine.UI): a drag moves the content and reports the normalized position.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        public UnityEvent<Vector2> onValueChanged { get; set; } = new UnityEvent<Vector2>();

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (IsActive() && content != null)
            {
                content.anchoredPosition += eventData.delta;
                onValueChanged.Invoke(NormalizedPosition());
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        /// 0 at the left, 1 at the top, as for content anchored top-left; 0 on an axis with nothing hidden.
        Vector2 NormalizedPosition()
        {
            Vector2 hidden = content.rect.size - ((RectTransform)transform).rect.size;
            Vector2 pos = content.anchoredPosition;
            return new Vector2(hidden.x > 0 ? Mathf.Clamp01(-pos.x / hidden.x) : 0, hidden.y > 0 ? Mathf.Clamp01(1 - pos.y / hidden.y) : 0);
        }
    }
}
