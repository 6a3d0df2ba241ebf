// Stand-in for DOTween (DG.Tweening), which can't be had here: the tween manager, advanced by the engine stand-in's player loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin,
            DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, object target) where TPlugOptions : struct
        {
            var t = new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue)
            {
                duration = duration,
                target = target
            };
            tweens.Add(t);
            // EngineHost.Reset clears the event, so every new tween makes sure the manager is hooked once.
            EngineHost.AfterUpdate -= Update;
            EngineHost.AfterUpdate += Update;
            return t;
        }

        static void Update(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.Advance(deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }

        internal static int KillByTarget(object target, bool complete)
        {
            int count = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.target == target)
                {
                    tweens.Remove(t);
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }
    }
}
