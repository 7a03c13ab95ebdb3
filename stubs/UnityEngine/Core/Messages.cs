// Stand-in for Unity's script messages (UnityEngine): methods found by name (private ones too), cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (cache)
            {
                if (!cache.TryGetValue((type, name), out MethodInfo found))
                {
                    for (Type t = type; found is null && t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                            {
                                found = m;
                                break;
                            }
                        }
                    }
                    cache[(type, name)] = found;
                }
                return found;
            }
        }

        /// Calls the message if the behaviour has it; an exception is logged, as Unity does. A returned IEnumerator runs as a coroutine.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m is null)
            {
                return false;
            }
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Player.context);
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return true;
        }
    }
}
