// Stand-in for Unity's UIBehaviour (UnityEngine.EventSystems): the base of every UI component.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}
