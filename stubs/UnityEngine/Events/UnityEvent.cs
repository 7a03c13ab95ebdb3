// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): runtime listener lists called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// Runtime listeners only (no persistent calls): a clone made by Instantiate starts without them, as in Unity.
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => Calls().Add(call);
        /// <summary>
        /// Removes only the first matching entry, whereas Unity removes every registration of that
        /// listener.
        /// </summary>
        public void RemoveListener(UnityAction call) => Calls().Remove(call);
        public void RemoveAllListeners() => Calls().Clear();

        public void Invoke()
        {
            foreach (UnityAction call in Calls().ToArray())
            {
                call();
            }
        }

        List<UnityAction> Calls() => calls ??= new List<UnityAction>();
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => Calls().Add(call);
        public void RemoveListener(UnityAction<T0> call) => Calls().Remove(call);
        public void RemoveAllListeners() => Calls().Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Calls().ToArray())
            {
                call(arg0);
            }
        }

        List<UnityAction<T0>> Calls() => calls ??= new List<UnityAction<T0>>();
    }
}
