// Stand-in for Unity's player loop (UnityEngine): the scene's objects, lifecycle messages, frames, destruction; Player is the stand-in's own API.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    /// Drives the stand-in engine: host/ and tests call it in place of Unity's native player.
    public static partial class Player
    {
        /// While above zero, new GameObjects are asset templates (not in the scene, no lifecycle).
        internal static int buildingAssets;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object target, float time)> toDestroy = new List<(Object, float)>();
        static readonly HashSet<Object> dying = new HashSet<Object>();
        static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly MainThread context = new MainThread();

        /// Every live root GameObject in the scene (DontDestroyOnLoad ones too), in creation order.
        public static IEnumerable<GameObject> Roots => scene.Where(g => g.transform.parent is null).ToArray();

        internal static List<GameObject> SceneObjects() => scene;

        /// Runs one frame: input, scene loads, main-thread work, Start, Update, coroutines, LateUpdate, end of frame, destruction.
        public static void Frame()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Time.Advance();
                Input.NextFrame();
                SceneManagement.SceneManager.CompleteLoads();
                context.RunPending();
                MonoBehaviour[] list = behaviours.ToArray();
                foreach (MonoBehaviour mb in list)
                {
                    if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        Messages.Send(mb, "Start");
                    }
                }
                Broadcast(list, "Update");
                foreach (var call in invokes.ToArray())
                {
                    if (call.time <= Time.time)
                    {
                        invokes.Remove(call);
                        if (!call.target.destroyed)
                        {
                            Messages.Send(call.target, call.method);
                        }
                    }
                }
                Coroutines.Step(false);
                Broadcast(list, "LateUpdate");
                Coroutines.Step(true);
                for (var due = toDestroy.FindAll(d => d.time <= Time.time); due.Count > 0; due = toDestroy.FindAll(d => d.time <= Time.time))
                {
                    toDestroy.RemoveAll(d => d.time <= Time.time);
                    due.ForEach(d => DestroyNow(d.target));
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void Broadcast(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    Messages.Send(mb, message);
                }
            }
        }

        /// Runs frames (a few ms apart, so real-time waits and HTTP finish) until done() or the timeout; returns done().
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frame();
                Thread.Sleep(4);
            }
            return done();
        }

        /// Makes Input.GetKeyDown(key) true during the next frame.
        public static void Key(KeyCode key) => Input.Press(key);

        /// Sends OnApplicationFocus and OnApplicationPause, as a phone does when the app goes to the background or returns.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    if (paused)
                    {
                        Messages.Send(mb, "OnApplicationFocus", false);
                        Messages.Send(mb, "OnApplicationPause", true);
                    }
                    else
                    {
                        Messages.Send(mb, "OnApplicationPause", false);
                        Messages.Send(mb, "OnApplicationFocus", true);
                    }
                }
            }
        }

        /// Does the physics engine's part: the two objects (found by name or path) touch, so each one's
        /// OnCollisionEnter(2D) and OnTriggerEnter(2D) handlers, then their Stay handlers, run with the other's collision or collider.
        public static void Contact(string a, string b)
        {
            GameObject ga = GameObject.Find(a) ?? throw new ArgumentException("no active object " + a);
            GameObject gb = GameObject.Find(b) ?? throw new ArgumentException("no active object " + b);
            Touch(ga, gb);
            Touch(gb, ga);
        }

        static void Touch(GameObject self, GameObject other)
        {
            foreach (Component c in self.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    SendIfHandled(mb, "OnCollisionEnter", () => new Collision(Collider.Of(other)));
                    SendIfHandled(mb, "OnCollisionEnter2D", () => new Collision2D(Collider2D.Of(other)));
                    SendIfHandled(mb, "OnTriggerEnter", () => Collider.Of(other));
                    SendIfHandled(mb, "OnTriggerEnter2D", () => Collider2D.Of(other));
                    SendIfHandled(mb, "OnCollisionStay", () => new Collision(Collider.Of(other)));
                    SendIfHandled(mb, "OnCollisionStay2D", () => new Collision2D(Collider2D.Of(other)));
                    SendIfHandled(mb, "OnTriggerStay", () => Collider.Of(other));
                    SendIfHandled(mb, "OnTriggerStay2D", () => Collider2D.Of(other));
                }
            }
        }

        /// The argument (and so the other object's collider) is made only for a handler that exists.
        static void SendIfHandled(MonoBehaviour mb, string message, Func<object> arg)
        {
            if (Messages.Find(mb.GetType(), message) is not null)
            {
                Messages.Send(mb, message, arg());
            }
        }

        /// For tests: destroys every live object at once (OnDisable/OnDestroy run), clears coroutines, invokes, input,
        /// pending loads, loaded bundles and Resources' cache, puts the screen back to landscape,
        /// and points Application's data folder (and so PlayerPrefs) at dataFolder.
        public static void Reset(string dataFolder)
        {
            foreach (GameObject go in Roots)
            {
                DestroyNow(go);
            }
            foreach (GameObject go in scene.ToArray())
            {
                go.destroyed = true;
            }
            scene.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            invokes.Clear();
            Coroutines.Clear();
            Input.Clear();
            SceneManagement.SceneManager.Clear();
            Resources.Clear();
            AssetBundle.UnloadAllAssetBundles(true);
            context.Clear();
            UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
            UnityEngine.Screen.SetResolution(1920, 1080, true);
            Application.SetDataFolder(Path.GetFullPath(dataFolder));
        }

        internal static void Register(GameObject go)
        {
            if (go.inScene)
            {
                scene.Add(go);
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        /// Brings a built hierarchy (a clone) into the scene; Sync then wakes it.
        internal static void Enter(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
            foreach (Component c in go.components)
            {
                Added(c);
            }
            foreach (Transform child in go.transform.children)
            {
                Enter(child.gameObject);
            }
        }

        /// Calls Awake/OnEnable/OnDisable so that each MonoBehaviour's state matches its activity
        /// (only the given component, or the whole subtree of go).
        internal static void Sync(GameObject go, Component only = null)
        {
            if (!go.inScene || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || (only is not null && !ReferenceEquals(c, only)))
                {
                    continue;
                }
                if (!mb.awoken && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                }
                bool enable = go.activeInHierarchy && mb.enabledFlag && !mb.destroyed;
                if (enable != mb.onEnableCalled)
                {
                    mb.onEnableCalled = enable;
                    Messages.Send(mb, enable ? "OnEnable" : "OnDisable");
                }
                if (!go.activeInHierarchy)
                {
                    Coroutines.StopAll(mb);
                }
            }
            if (only is null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Sync(child.gameObject);
                }
            }
        }

        internal static void InvokeLater(MonoBehaviour target, string method, float time) => invokes.Add((target, method, Time.time + time));

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj is not null)
            {
                toDestroy.Add((obj, Time.time + t));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed || !dying.Add(obj))
            {
                return;
            }
            try
            {
                if (obj is GameObject go)
                {
                    var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
                    foreach (GameObject g in all)
                    {
                        foreach (Component c in g.components.ToArray())
                        {
                            Disable(c);
                        }
                    }
                    foreach (GameObject g in all)
                    {
                        foreach (Component c in g.components.ToArray())
                        {
                            Finish(c);
                        }
                        g.destroyed = true;
                        scene.Remove(g);
                    }
                    go.transform.parentTransform?.children.Remove(go.transform);
                }
                else if (obj is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                }
                else if (obj is Component c)
                {
                    Disable(c);
                    Finish(c);
                    c.gameObject.components.Remove(c);
                }
                else
                {
                    obj.destroyed = true;
                }
            }
            finally
            {
                dying.Remove(obj);
            }
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Messages.Send(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
            }
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    Messages.Send(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// Unity's main-thread context: work posted to it (e.g. await continuations started in the player loop) runs in Frame.
        internal sealed class MainThread : SynchronizationContext
        {
            readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state) => queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));

            internal void RunPending()
            {
                for (int n = queue.Count; n > 0 && queue.TryDequeue(out var work); n--)
                {
                    try
                    {
                        work.Key(work.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            internal void Clear() => queue.Clear();
        }
    }
}
