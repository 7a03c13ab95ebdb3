// Stand-in for Unity's Instantiate (UnityEngine): clones a hierarchy and its components' serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// Copies the hierarchy of original (a GameObject or a component's GameObject) as "<name>(Clone)",
        /// under parent if given; Awake/OnEnable run once the whole copy is built.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                return original.Copy();
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            Player.buildingAssets++;
            try
            {
                copy = Build(source, map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, pair.Value, c is MonoBehaviour ? typeof(MonoBehaviour) : typeof(Component), false, map, 0);
                    }
                }
            }
            finally
            {
                Player.buildingAssets--;
            }
            copy.name = source.name + "(Clone)";
            if (parent is not null)
            {
                copy.transform.SetParent(parent, worldPositionStays);
            }
            if (parent is null || parent.gameObject.inScene)
            {
                Player.Enter(copy);
                Player.Sync(copy);
            }
            return map[original];
        }

        static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeFlag = source.activeFlag };
            map[source] = go;
            if (source.transform is RectTransform)
            {
                go.transform.BecomeRect();
            }
            go.transform.CopyFrom(source.transform);
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.owner = go;
                    go.components.Add(n);
                    map[c] = n;
                    if (c is Behaviour b)
                    {
                        ((Behaviour)n).enabledFlag = b.enabledFlag;
                    }
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Build(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// Copies the fields declared below stopAt: all of them for engine components (their native state),
        /// else only serialized ones (public or [SerializeField], not [NonSerialized], static or readonly).
        static void CopyFields(object from, object to, Type stopAt, bool serializedOnly, Dictionary<Object, Object> map, int depth)
        {
            serializedOnly |= stopAt == typeof(MonoBehaviour);
            for (Type t = from.GetType(); t is not null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!serializedOnly || IsSerialized(f))
                    {
                        f.SetValue(to, Copy(f.GetValue(from), map, depth));
                    }
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
                && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            // Nested arrays and lists (such as int[][] or List<int[]>) count as serializable here
            // and are copied into the clone, unlike Unity, which does not serialize a collection
            // of collections.
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            // Any struct passes this test, even one without [Serializable] or a Nullable, and is
            // copied into the clone, unlike Unity, which serializes only primitives, enums, its
            // own structs and [Serializable] structs.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainSerializable(t);
        }

        /// A [Serializable] class of the program's own (not a system collection, not a delegate): copied by value.
        static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                // A null [Serializable] class field stays null in the clone, unlike Unity, whose
                // serializer fills it with a new instance.
                case null:
                case string _:
                case ValueType _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Copy(array.GetValue(i), map, depth), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Copy(item, map, depth));
                    }
                    return newList;
                default:
                    if (!IsPlainSerializable(value.GetType()) || depth >= 10)
                    {
                        return value;
                    }
                    Type t = value.GetType();
                    // The copy keeps the value's runtime type, so a subclass held in a base-class
                    // field stays a subclass, unlike Unity, which without [SerializeReference]
                    // rebuilds it as the field's declared type.
                    object copy = t.GetConstructor(Type.EmptyTypes) is null ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);
                    CopyFields(value, copy, typeof(object), true, map, depth + 1);
                    return copy;
            }
        }
    }
}
