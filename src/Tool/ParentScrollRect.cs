/*
 * Extends the UI ScrollRect so that each drag callback first runs the normal scrolling behaviour
 * and then a public hook for the same phase. The hooks are empty, so dragging currently behaves
 * exactly like a plain ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Tool
{
    /// <summary>
    /// ScrollRect中进行事件的分发
    /// </summary>
    public class ParentScrollRect : ScrollRect
    {
        public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData) { base.OnBeginDrag(eventData); this.BeginDrag(eventData); }
        public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) { base.OnDrag(eventData); this.Drag(eventData); }
        public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData) { base.OnEndDrag(eventData); this.EndDrag(eventData); }
        public void BeginDrag(PointerEventData eventData) { }
        public void Drag(PointerEventData eventData) { }
        public void EndDrag(PointerEventData eventData) { }
    }
}
