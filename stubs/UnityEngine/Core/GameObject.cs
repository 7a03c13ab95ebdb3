// Stand-in for Unity's GameObject (UnityEngine): hierarchy, components, activation, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        /// False for asset templates (prefabs loaded from Resources or bundles): not in the scene, no lifecycle.
        internal bool inScene;
        /// Kept across scene loads (DontDestroyOnLoad).
        internal bool kept;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            inScene = Player.buildingAssets == 0;
            this.components.Add(new Transform { owner = this });
            Player.Register(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => inScene && !destroyed && activeFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeFlag != value)
            {
                activeFlag = value;
                Player.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.BecomeRect();
                }
                // Asking for a Transform, or for a RectTransform that is already there, returns
                // the existing transform, unlike Unity, which logs that the component is already
                // added and returns null.
                return transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) is null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (inScene)
            {
                Player.Added(c);
                Player.Sync(this, c);
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() => Collect<T>(false, true).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(true, includeInactive).ToArray();
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component c = GetComponent(type);
            foreach (Transform child in transform.children)
            {
                if (c is not null)
                {
                    break;
                }
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
            }
            return c;
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c is not null)
                {
                    return c;
                }
            }
            return null;
        }

        /// This object's components of type T, then (deep) its descendants' in depth-first order.
        List<T> Collect<T>(bool deep, bool includeInactive)
        {
            var list = new List<T>();
            var stack = new List<GameObject> { this };
            for (int i = 0; i < stack.Count; i++)
            {
                GameObject go = stack[i];
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            list.Add(t);
                        }
                    }
                }
                if (deep)
                {
                    stack.InsertRange(i + 1, go.transform.children.ConvertAll(x => x.gameObject));
                }
            }
            return list;
        }

        /// Finds an active object by name, or by a path "a/b" from a root ("/a/b" from a root only).
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Player.SceneObjects())
            {
                if (go.name == parts[parts.Length - 1] && go.activeInHierarchy && PathMatches(go, parts, name.StartsWith("/")))
                {
                    return go;
                }
            }
            return null;
        }

        static bool PathMatches(GameObject go, string[] parts, bool fromRoot)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t is null || t.name != parts[i])
                {
                    return false;
                }
            }
            return !fromRoot || t is null;
        }

        /// Calls the named method (public or private) on every MonoBehaviour of this object; no receiver is an error, as in Unity.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed)
                {
                    received |= Messages.Send(mb, methodName, value);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
