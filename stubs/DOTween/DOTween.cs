// Stand-in for DOTween (DG.Tweening): tweens advanced by a hidden MonoBehaviour on the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>OutQuad is the default, as in DOTween.</summary>
    public enum Ease { Linear, OutQuad }

    public enum RotateMode { WorldAxisAdd }

    /// <summary>
    /// A tween: takes its start value on its first update (the frame after it is made), then moves by Time.deltaTime.
    /// It stops when its target is destroyed or its setter throws.
    /// </summary>
    public class Tweener
    {
        internal readonly object target;
        private readonly float duration;
        private readonly Action begin;
        private readonly Action<float> apply;
        private float elapsed;
        private bool started;
        private Ease ease = Ease.OutQuad;
        private int loops = 1;
        private TweenCallback onComplete;
        internal bool killed;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTweenComponent.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>-1 repeats forever, each loop restarting from the start value.</summary>
        public Tweener SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        /// <summary>Returns true when the tween is over.</summary>
        internal bool Step(float dt)
        {
            if (killed || (target is UnityEngine.Object o && o == null))
            {
                return true;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += dt;
            bool done = duration <= 0 || (loops >= 0 && elapsed >= duration * Math.Max(loops, 1));
            float t = done ? 1 : (elapsed % duration) / duration;
            apply(ease == Ease.Linear ? t : t * (2 - t));
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
            return done;
        }
    }

    public class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }
    }

    /// <summary>
    /// The hidden "[DOTween]" object, kept across scenes, that updates every live tween once a frame.
    /// Remade after Player.Reset, dropping the old world's tweens.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        internal static readonly List<Tweener> Tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (instance == null)
            {
                Tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            Tweens.Add(tween);
        }

        private void Update()
        {
            foreach (Tweener tween in Tweens.ToArray())
            {
                bool over;
                try
                {
                    over = tween.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    over = true;
                    tween.killed = true;
                    Debug.LogWarning("DOTween: tween stopped: " + e.Message);
                }
                if (over)
                {
                    Tweens.Remove(tween);
                }
            }
        }
    }
}
