// Stand-in for the DOTween add-on (replacement): the easing functions (each gives exactly 1 at t = 1).
using System;

namespace DG.Tweening.Plugins.Options
{
    internal static class EaseFunctions
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutExpo:
                    return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack:
                    float u = t - 1f;
                    return 1f + 2.70158f * u * u * u + 1.70158f * u * u;
                default:
                    return t;
            }
        }
    }
}
