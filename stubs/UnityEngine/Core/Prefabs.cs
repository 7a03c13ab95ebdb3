// Stand-in for Unity's prefab assets (UnityEngine): builds a template GameObject from a placeholder prefab file.
//
// Placeholder prefab format (JSON; comments and trailing commas allowed):
//   {
//     "components": ["Logic.SMSNoteEnsurePage"],              // types added to the root, by full name (any loaded assembly; nested types as "Outer+Inner")
//     "children": ["Mulitplier/Image", "Top/Title:UnityEngine.UI.Text,UnityEngine.UI.Button"],
//                                                             // child paths to create (each segment a GameObject); after ':' the components of the last one
//     "sizes": {"IfArray": 4},                                // lengths of array/List fields, by field name (default 0)
//     "calls": {"CloseBtn": {"click": "ClosePage"}},         // the prefab's persistent listeners: a tap ("click"), press ("down") or
//                                                             // release ("up") on the object at the path calls that public method of the
//                                                             // nearest component up from it that has one (a Button's onClick, an EventTrigger)
//     "values": {"NickInput": {"characterLimit": 8}, "scrollRect": {"content": "scrollRect/Viewport/Content"}}
//                                                             // inspector values of the components on a child ("" the root): JSON values, or a child path for a reference
//   }
// Every object gets a RectTransform (the root's stretched over its parent, the others 100x100). The template is named after the file, is not in the scene and gets no lifecycle
// calls. Then each null serialized field (public or [SerializeField]) declared by the program's own component classes
// (not the stand-ins' classes) whose type is GameObject, Transform/RectTransform or a concrete Component type, or an
// array/List of them (or of Object, filled with GameObjects), gets a child named after the field ("<field>_<i>" for element i) carrying that component: an
// object of that name already in the hierarchy below the component is reused. Components created this way are filled
// too, except a type already being filled further up the chain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(string name, string json)
        {
            JsonElement doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }).RootElement;
            var sizes = new Dictionary<string, int>();
            Player.buildingAssets++;
            try
            {
                GameObject root = NewObject(name, null);
                var rect = (RectTransform)root.transform;
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.sizeDelta = Vector2.zero;
                var listed = new List<Component>();
                if (doc.TryGetProperty("sizes", out JsonElement s))
                {
                    foreach (JsonProperty p in s.EnumerateObject())
                    {
                        sizes[p.Name] = p.Value.GetInt32();
                    }
                }
                if (doc.TryGetProperty("components", out JsonElement components))
                {
                    listed.AddRange(AddComponents(root, components.EnumerateArray().Select(c => c.GetString())));
                }
                if (doc.TryGetProperty("children", out JsonElement children))
                {
                    foreach (string entry in children.EnumerateArray().Select(c => c.GetString()))
                    {
                        string[] parts = entry.Split(':');
                        GameObject go = Child(root, parts[0]);
                        if (parts.Length > 1)
                        {
                            listed.AddRange(AddComponents(go, parts[1].Split(',').Select(t => t.Trim())));
                        }
                    }
                }
                foreach (Component c in listed)
                {
                    Fill(c, new List<Type> { c.GetType() }, sizes);
                }
                if (doc.TryGetProperty("calls", out JsonElement calls))
                {
                    foreach (JsonProperty call in calls.EnumerateObject())
                    {
                        PrefabCalls wired = Child(root, call.Name).AddComponent<PrefabCalls>();
                        foreach (JsonProperty e in call.Value.EnumerateObject())
                        {
                            typeof(PrefabCalls).GetField(e.Name).SetValue(wired, e.Value.GetString());
                        }
                    }
                }
                if (doc.TryGetProperty("values", out JsonElement values))
                {
                    foreach (JsonProperty target in values.EnumerateObject())
                    {
                        GameObject go = target.Name == "" ? root : root.transform.Find(target.Name).gameObject;
                        foreach (JsonProperty value in target.Value.EnumerateObject())
                        {
                            Component c = go.GetComponents<Component>().First(x => x.GetType().GetProperty(value.Name) is not null || x.GetType().GetField(value.Name) is not null);
                            PropertyInfo p = c.GetType().GetProperty(value.Name);
                            Type type = p?.PropertyType ?? c.GetType().GetField(value.Name).FieldType;
                            GameObject referenced = type.IsSubclassOf(typeof(Object)) ? root.transform.Find(value.Value.GetString()).gameObject : null;
                            object v = referenced is null ? value.Value.Deserialize(type) : type == typeof(GameObject) ? referenced : referenced.GetComponent(type);
                            if (p is not null)
                            {
                                p.SetValue(c, v);
                            }
                            else
                            {
                                c.GetType().GetField(value.Name).SetValue(c, v);
                            }
                        }
                    }
                }
                return root;
            }
            finally
            {
                Player.buildingAssets--;
            }
        }

        static IEnumerable<Component> AddComponents(GameObject go, IEnumerable<string> typeNames)
        {
            var added = new List<Component>();
            foreach (string typeName in typeNames)
            {
                Type t = FindType(typeName);
                if (t is null)
                {
                    Debug.LogWarning("Prefab " + go.name + ": no type " + typeName);
                }
                else
                {
                    added.Add(go.GetComponent(t) ?? go.AddComponent(t));
                }
            }
            return added;
        }

        static Type FindType(string name)
        {
            lock (types)
            {
                if (!types.TryGetValue(name, out Type t))
                {
                    t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x is not null);
                    types[name] = t;
                }
                return t;
            }
        }

        /// The object at the '/'-separated path below root, made where missing.
        static GameObject Child(GameObject root, string path)
        {
            GameObject go = root;
            foreach (string segment in path.Split('/'))
            {
                go = go.transform.Find(segment)?.gameObject ?? NewObject(segment, go);
            }
            return go;
        }

        static GameObject NewObject(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.BecomeRect();
            go.transform.SetParent(parent?.transform, false);
            return go;
        }

        static void Fill(Component c, List<Type> chain, Dictionary<string, int> sizes)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f))
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    bool isList = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    Type element = ft.IsArray ? ft.GetElementType() : isList ? ft.GetGenericArguments()[0] : ft;
                    if (!Fillable(element, chain) && !(element == typeof(Object) && element != ft))
                    {
                        continue;
                    }
                    object value = f.GetValue(c);
                    if (ft.IsArray || isList)
                    {
                        int n = sizes.TryGetValue(f.Name, out int size) ? size : 0;
                        if (value is null || (((ICollection)value).Count == 0 && n > 0))
                        {
                            var array = Array.CreateInstance(element, n);
                            for (int i = 0; i < n; i++)
                            {
                                array.SetValue(Make(c.gameObject, f.Name + "_" + i, element, chain, sizes), i);
                            }
                            f.SetValue(c, ft.IsArray ? array : Activator.CreateInstance(ft, array));
                        }
                    }
                    else if (value is null || (value is Object o && o == null))
                    {
                        f.SetValue(c, Make(c.gameObject, f.Name, element, chain, sizes));
                    }
                }
            }
        }

        static bool Fillable(Type t, List<Type> chain)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !chain.Contains(t));
        }

        static object Make(GameObject host, string name, Type type, List<Type> chain, Dictionary<string, int> sizes)
        {
            GameObject go = host.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == name && x.gameObject != host)?.gameObject ?? NewObject(name, host);
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return go;
            }
            Component existing = go.GetComponent(type);
            if (existing is not null)
            {
                return existing;
            }
            Component made = go.AddComponent(type);
            Fill(made, new List<Type>(chain) { type }, sizes);
            return made;
        }
    }

    /// <summary>A prefab's persistent listeners on one object: the public method named for a tap, press or release.</summary>
    internal sealed class PrefabCalls : MonoBehaviour, EventSystems.IPointerClickHandler, EventSystems.IPointerDownHandler, EventSystems.IPointerUpHandler
    {
        public string click, down, up;

        public void OnPointerClick(EventSystems.PointerEventData eventData) => Call(click);

        public void OnPointerDown(EventSystems.PointerEventData eventData) => Call(down);

        public void OnPointerUp(EventSystems.PointerEventData eventData) => Call(up);

        void Call(string method)
        {
            UI.Selectable selectable = GetComponent<UI.Selectable>();
            if (method == null || (selectable != null && !(selectable.IsActive() && selectable.IsInteractable())))
            {
                return;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                    if (m != null)
                    {
                        m.Invoke(c, null);
                        return;
                    }
                }
            }
            Debug.LogWarning("Prefab call " + method + " on " + name + ": no component has it");
        }
    }
}
