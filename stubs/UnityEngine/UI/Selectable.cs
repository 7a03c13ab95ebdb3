// Stand-in for Unity's Selectable (UnityEngine.UI): the base of controls that take touches and can be made non-interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [field: SerializeField] public bool interactable { get; set; } = true;

        /// Interactable, and so is every CanvasGroup above it.
        public virtual bool IsInteractable()
        {
            for (Transform t = transform; interactable && t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable)
                {
                    return false;
                }
            }
            return interactable;
        }

        /// A press selects the control, as in Unity.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
