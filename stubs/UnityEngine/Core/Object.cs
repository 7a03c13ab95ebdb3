// Stand-in for Unity's Object (UnityEngine): names, ids, null-on-destroy equality, Destroy, Instantiate.

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value ?? "";

        /// A shallow copy with its own id (Instantiate of an asset).
        internal Object Copy()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }
        public override int GetHashCode() => id;
        public override bool Equals(object other) => (other == null || other is Object) && this == other as Object;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if (a is null && b is null)
            {
                return true;
            }
            if (a is null)
            {
                return b.destroyed;
            }
            if (b is null)
            {
                return a.destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// Destroys at the end of the frame (or after t seconds).
        public static void Destroy(Object obj, float t = 0f) => Player.DestroyLater(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null)
            {
                // Unlike Unity, where DontDestroyOnLoad works only for root GameObjects or
                // components on them, this stub marks the root of any child's hierarchy as kept,
                // and ignores targets that are neither GameObjects nor Components.
                go.transform.root.gameObject.kept = true;
            }
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Cloner.Clone(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);

    }
}
