// Stand-in for Unity's coroutine scheduler and yield instructions (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// Yielded, it is run as a nested routine whose MoveNext is keepWaiting, as in Unity.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1 here, where Unity also reports values in between while loading.
        /// </summary>
        public virtual float progress => isDone ? 1 : 0;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
    }

    /// Runs coroutines: the first step at StartCoroutine, the rest after Update (and WaitForEndOfFrame after LateUpdate).
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine is null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, object routine)
        {
            running.RemoveAll(co => ReferenceEquals(co.owner, owner) && (ReferenceEquals(co, routine) || ReferenceEquals(co.routine, routine)) && (co.done = true));
        }

        internal static void StopAll(MonoBehaviour owner) => running.RemoveAll(co => ReferenceEquals(co.owner, owner) && (co.done = true));

        internal static void Clear()
        {
            running.ForEach(co => co.done = true);
            running.Clear();
        }

        internal static void Step(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!co.done && Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.waitingOn is WaitForEndOfFrame || endOfFrame)
            {
                return endOfFrame && co.waitingOn is WaitForEndOfFrame;
            }
            if (Time.frameCount <= co.yieldFrame)
            {
                return false;
            }
            switch (co.waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= co.resumeTime;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        /// Steps the routine (entering nested IEnumerators at once) until it yields something to wait for or ends.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    running.Remove(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        running.Remove(co);
                        foreach (Coroutine waiter in running.ToArray())
                        {
                            if (ReferenceEquals(waiter.waitingOn, co) && !waiter.done && waiter.yieldFrame < Time.frameCount)
                            {
                                Advance(waiter);
                            }
                        }
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = y;
                co.yieldFrame = Time.frameCount;
                co.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                return;
            }
        }
    }
}
