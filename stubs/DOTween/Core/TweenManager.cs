// Stand-in for the DOTween add-on (replacement): the per-frame tween runner, driven by the engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Each tween runs once from start to end, with no delay, loops, pause or rewind as DOTween
    /// offers them, and a killed tween is dropped after the frame's pass.
    /// </summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            Host.FrameUpdate += Update;
            Host.Resetting += tweens.Clear;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Kill(object id)
        {
            foreach (Tween t in tweens)
                if (Equals(t.id, id))
                    t.killed = true;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed)
                    continue;
                if ((object)t.target != null && t.target == null)
                {
                    t.killed = true;
                    continue;
                }
                try
                {
                    t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                    float k = t.duration > 0f ? Math.Min(1f, t.elapsed / t.duration) : 1f;
                    t.Apply(EaseFunctions.Evaluate(t.ease, k));
                    if (k < 1f)
                        continue;
                    t.killed = true;
                    if (t.onComplete != null)
                        t.onComplete();
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
