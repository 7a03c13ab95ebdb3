/*
 * Scrollbar that exposes isDraging, so other code can tell when the user is holding the bar. The
 * flag is set on pointer down, drag begin and each drag event, and it is cleared on pointer up or
 * exit; each override then runs the base handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerProcessScrollBar : Scrollbar {
    public bool isDraging = false;
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        isDraging = true;
        base.OnPointerDown(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        isDraging = true;
        base.OnDrag(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the bar clears the flag even mid-drag, and the next OnDrag sets it again.
        isDraging = false;
        base.OnPointerExit(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        isDraging = false;
        base.OnPointerUp(eventData);
    }
}
