// Stand-in for DOTween's shortcut extensions (DG.Tweening): the DO… methods on Transform, RectTransform, CanvasGroup and UI graphics.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float start = 0;
            return new Tweener(target, duration, () => start = get(), t => set(start + (end - start) * t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localScale, t => target.localScale = start + (endValue - start) * t);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
        }

        /// <summary>WorldAxisAdd: turns by endValue (Euler degrees) about the world axes, on top of the start rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = Quaternion.identity;
            return new Tweener(target, duration, () => start = target.rotation, t => target.rotation = Quaternion.Euler(endValue * t) * start);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration, () => start = target.anchoredPosition, t =>
            {
                Vector2 v = start + (endValue - start) * t;
                target.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            int count = 0;
            foreach (Tweener tween in DOTweenComponent.Tweens)
            {
                if (!tween.killed && ReferenceEquals(tween.target, target))
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }
    }
}
