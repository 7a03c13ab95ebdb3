// Stand-in for Unity's Button (UnityEngine.UI): a click on an active, interactable button invokes onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }
}
