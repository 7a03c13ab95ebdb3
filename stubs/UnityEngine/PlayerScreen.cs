// Stand-in's own screen and touch API (UnityEngine.Player): a text picture of what shows, and taps, typing and drags by path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Player
    {
        /// One line per shown object, two spaces per level: its name, then its enabled UI parts in component order,
        /// e.g. `Send [Image btn] [Button]`, `Phone [InputField "138"]`, `Agree [Toggle on disabled]`.
        /// An object whose CanvasGroup alpha is 0 shows as `Name (hidden)`, without its children.
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach ((GameObject go, int depth) in Shown())
            {
                sb.Append(' ', depth * 2).Append(go.name);
                foreach (Component c in go.GetComponents<Component>())
                {
                    string part = Describe(c);
                    if (part != null)
                    {
                        sb.Append(" [").Append(part).Append(']');
                    }
                }
                sb.Append(IsHidden(go) ? " (hidden)\n" : "\n");
            }
            return sb.ToString();
        }

        /// Taps the object at the path: pointer down, up and click, each going to the first object up the hierarchy that handles it.
        public static void Click(string path)
        {
            Tap(FindShown(path));
            Frame();
        }

        /// Taps the InputField at (or above) the path, sets its text (firing onValueChanged if it changes), then fires onEndEdit.
        public static void Type(string path, string text)
        {
            GameObject go = FindShown(path);
            InputField field = go.GetComponentInParent<InputField>() ?? throw new InvalidOperationException("No InputField at '" + path + "'");
            Tap(go);
            if (field.IsActive() && field.IsInteractable())
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            Frame();
        }

        /// Taps the Toggle at (or above) the path, which flips it unless its group keeps it on.
        public static void Toggle(string path)
        {
            GameObject go = FindShown(path);
            if (go.GetComponentInParent<UI.Toggle>() == null)
            {
                throw new InvalidOperationException("No Toggle at '" + path + "'");
            }
            Tap(go);
            Frame();
        }

        /// Presses the object at the path and drags by (dx, dy) in one move, then lets go over it, in Unity's order:
        /// down, begin drag, drag, up, (click if press and drag went to one object), drop, end drag.
        public static void Drag(string path, float dx, float dy)
        {
            GameObject go = FindShown(path);
            PointerEventData ev = Pointer(go);
            GameObject press = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(ev)) ?? EventHandler<IPointerClickHandler>(go);
            ev.pointerDrag = EventHandler<IDragHandler>(go);
            if (ev.pointerDrag != null)
            {
                Execute<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
                if (press != ev.pointerDrag)
                {
                    Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ev));
                    press = null;
                }
                ev.delta = new Vector2(dx, dy);
                ev.position += ev.delta;
                Execute<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
            }
            Release(go, press, ev);
            if (ev.pointerDrag != null)
            {
                ExecuteHierarchy<IDropHandler>(go, h => h.OnDrop(ev));
                Execute<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
            }
            Frame();
        }

        static void Tap(GameObject go)
        {
            PointerEventData ev = Pointer(go);
            Release(go, ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(ev)) ?? EventHandler<IPointerClickHandler>(go), ev);
        }

        static void Release(GameObject go, GameObject press, PointerEventData ev)
        {
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(ev));
            if (press != null && press == EventHandler<IPointerClickHandler>(go))
            {
                Execute<IPointerClickHandler>(press, h => h.OnPointerClick(ev));
            }
        }

        static PointerEventData Pointer(GameObject go)
        {
            Vector2 at = go.transform.position;
            return new PointerEventData(EventSystem.current) { position = at, pressPosition = at };
        }

        /// Calls every enabled handler of T on the object, as ExecuteEvents.Execute; returns the object if it had one.
        static GameObject Execute<T>(GameObject go, Action<T> call) where T : class
        {
            List<T> handlers = go == null ? null : Handlers<T>(go);
            if (handlers == null || handlers.Count == 0)
            {
                return null;
            }
            handlers.ForEach(call);
            return go;
        }

        /// Sends to the first object up the hierarchy that handles T, as ExecuteEvents.ExecuteHierarchy.
        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class => Execute(EventHandler<T>(go), call);

        static GameObject EventHandler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    list.Add(h);
                }
            }
            return list;
        }

        /// The first shown object whose path ends with the given '/'-separated names ("(Clone)" suffixes may be left out)
        /// and that takes touches (no CanvasGroup above it with blocksRaycasts off); "path#2" is the third such object.
        static GameObject FindShown(string path)
        {
            string[] nth = path.Split('#');
            int skip = nth.Length > 1 ? int.Parse(nth[1], CultureInfo.InvariantCulture) : 0;
            string[] want = nth[0].Trim('/').Split('/');
            var names = new List<string>();
            bool blocked = false;
            foreach ((GameObject go, int depth) in Shown())
            {
                names.RemoveRange(depth, names.Count - depth);
                names.Add(go.name);
                if (names.Count >= want.Length && names.Skip(names.Count - want.Length).Zip(want, Same).All(x => x))
                {
                    if (IsTouchable(go) && skip-- == 0)
                    {
                        return go;
                    }
                    blocked = true;
                }
            }
            throw new InvalidOperationException(blocked ? "'" + path + "' is under a CanvasGroup that blocks touches" : "Nothing on screen matches '" + path + "'");
        }

        /// "Page" names "Page(Clone)" too; "Page(Clone)" names only that one.
        static bool Same(string name, string segment)
        {
            while (name != segment && name.EndsWith("(Clone)", StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - 7);
            }
            return name == segment;
        }

        static bool IsTouchable(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        /// Active objects under the roots in screen order (depth first), with their depth; a hidden object's children are left out.
        static IEnumerable<(GameObject, int)> Shown()
        {
            var stack = new Stack<(Transform, int)>();
            foreach (GameObject root in Roots)
            {
                stack.Push((root.transform, 0));
                while (stack.Count > 0)
                {
                    (Transform t, int depth) = stack.Pop();
                    if (!t.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    yield return (t.gameObject, depth);
                    if (!IsHidden(t.gameObject))
                    {
                        for (int i = t.childCount - 1; i >= 0; i--)
                        {
                            stack.Push((t.GetChild(i), depth + 1));
                        }
                    }
                }
            }
        }

        static bool IsHidden(GameObject go)
        {
            CanvasGroup g = go.GetComponent<CanvasGroup>();
            return g != null && g.enabled && g.alpha <= 0;
        }

        static string Describe(Component c)
        {
            if (c is Behaviour b && !b.enabled)
            {
                return null;
            }
            string off = c is Selectable s && !s.IsInteractable() ? " disabled" : "";
            switch (c)
            {
                case Text t:
                    return "Text " + Quote(t.text);
                case InputField f:
                    return "InputField " + Quote(f.text) + off;
                case Button:
                    return "Button" + off;
                case UI.Toggle t:
                    return (t.isOn ? "Toggle on" : "Toggle off") + off;
                case Scrollbar sb:
                    return "Scrollbar " + sb.value.ToString("0.##", CultureInfo.InvariantCulture) + off;
                case Image i:
                    return i.sprite != null ? ("Image " + i.sprite.name).Trim() : "Image";
                case RawImage r:
                    return r.texture != null ? ("RawImage " + r.texture.name).Trim() : "RawImage";
                default:
                    return null;
            }
        }

        /// Quoted on one line, cut after 40 characters.
        static string Quote(string s)
        {
            s = s.Replace("\r", "").Replace("\n", "\\n");
            if (s.Length > 40)
            {
                s = s.Substring(0, char.IsHighSurrogate(s[39]) ? 39 : 40) + "…";
            }
            return "\"" + s + "\"";
        }
    }
}
