// Stand-in for the DOTween add-on (replacement): Tween, Tweener, Ease and the tween settings.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A tween with no SetEase runs linearly here, since ease defaults to Linear, whereas DOTween's
    /// default ease is OutQuad.
    /// </summary>
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutExpo,
        OutBack
    }

    public class Tween
    {
        internal object id;
        internal Ease ease;
        internal bool unscaled, killed;
        internal float duration, elapsed;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;

        internal virtual void Apply(float k)
        {
        }
    }

    public sealed class Tweener : Tween
    {
        internal Func<Action<float>> begin;
        Action<float> set;

        // The start value is read by begin() on the first update.
        internal override void Apply(float k)
        {
            if (set == null)
                set = begin();
            set(k);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }
    }
}
