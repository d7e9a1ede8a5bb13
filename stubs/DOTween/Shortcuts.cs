// Stand-in for the DOTween add-on (replacement): DOTween, DOVirtual and the DO* shortcuts.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween.Kill here matches tweens only by the id given to SetId, never by target, and takes
    /// no complete flag, unlike DOTween's Kill(targetOrId), which also kills tweens whose target is
    /// the argument.
    /// </summary>
    public static class DOTween
    {
        public static void Kill(object id)
        {
            TweenManager.Kill(id);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return TweenManager.Add(new Tween { duration = delay, unscaled = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => V(t.localScale, endValue, v => t.localScale = v));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => V(t.position, endValue, v => t.position = v));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => F(t.position.y, endValue, y =>
            {
                Vector3 p = t.position;
                p.y = y;
                t.position = p;
            }));
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return To(g, duration, () => F(g.alpha, endValue, a => g.alpha = a));
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return To(g, duration, () => F(g.color.a, endValue, a =>
            {
                Color c = g.color;
                c.a = a;
                g.color = c;
            }));
        }

        static Tweener To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return TweenManager.Add(new Tweener { target = target, duration = duration, begin = begin });
        }

        // k is the eased progress; at k == 1 the end value is set exactly.
        static Action<float> F(float from, float to, Action<float> set)
        {
            return k => set(k == 1f ? to : from + (to - from) * k);
        }

        static Action<float> V(Vector3 from, Vector3 to, Action<Vector3> set)
        {
            return k => set(k == 1f ? to : from + (to - from) * k);
        }
    }
}
