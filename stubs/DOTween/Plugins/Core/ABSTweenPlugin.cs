// Stand-in for DOTween (DG.Tweening), which can't be had here: the base of the per-type value plugins.
using DG.Tweening.Core;

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        // Reads the start value from the target when the tween starts.
        public abstract void SetFrom(TweenerCore<T1, T2, TPlugOptions> t);

        // Writes the value at the eased position (0 = start, 1 = end) through the setter.
        public abstract void EvaluateAndApply(TweenerCore<T1, T2, TPlugOptions> t, float easedPosition);
    }
}
