// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): component access, enabled, coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        internal override string GetName() => owner is null ? base.GetName() : owner.name;
        internal override void SetName(string value)
        {
            if (owner is null)
            {
                base.SetName(value);
            }
            else
            {
                owner.name = value;
            }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    if (owner is not null && owner.inScene)
                    {
                        Player.Sync(owner, this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && owner is not null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// Lifecycle state kept by the player loop.
        internal bool awoken, onEnableCalled, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        /// Starts the named method (private ones too) as a coroutine.
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName).Invoke(this, null));

        /// Calls the named method (private ones too) after time seconds, unless the behaviour is destroyed first.
        public void Invoke(string methodName, float time) => Player.InvokeLater(this, methodName, time);

        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);

        public void StopAllCoroutines() => Coroutines.StopAll(this);
    }
}
