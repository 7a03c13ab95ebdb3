// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): the current event system and its selected object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem active;

        /// The last enabled EventSystem; scenes are not written here, so one is made when none is live.
        public static EventSystem current
        {
            get
            {
                if (active == null)
                {
                    active = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return active;
            }
            set { active = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            currentSelectedGameObject = selected;
        }

        void OnEnable()
        {
            active = this;
        }

        void OnDisable()
        {
            if (active == this)
            {
                active = null;
            }
        }
    }
}
