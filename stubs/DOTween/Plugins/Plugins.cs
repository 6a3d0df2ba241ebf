// Stand-in for DOTween (DG.Tweening), which can't be had here: the value plugins for Vector3 moves and scales, rotations and paths.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public class VectorPlugin : ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        public override void SetFrom(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            t.startValue = t.getter();
        }

        public override void EvaluateAndApply(TweenerCore<Vector3, Vector3, VectorOptions> t, float easedPosition)
        {
            t.setter(Vector3.LerpUnclamped(t.startValue, t.endValue, easedPosition));
        }
    }

    // End value in Euler degrees: Fast turns the short way to that rotation, LocalAxisAdd turns by it about the local axes.
    public class QuaternionPlugin : ABSTweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        Quaternion start;

        public override void SetFrom(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            start = t.getter();
            t.startValue = start.eulerAngles;
        }

        public override void EvaluateAndApply(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float easedPosition)
        {
            if (t.plugOptions.rotateMode == RotateMode.LocalAxisAdd)
            {
                t.setter(start * Quaternion.Euler(t.endValue * easedPosition));
            }
            else
            {
                t.setter(Quaternion.SlerpUnclamped(start, Quaternion.Euler(t.endValue), easedPosition));
            }
        }
    }

    public class PathPlugin : ABSTweenPlugin<Vector3, Path, PathOptions>
    {
        int segment = -1;

        public override void SetFrom(TweenerCore<Vector3, Path, PathOptions> t)
        {
            t.endValue.StartAt(t.getter());
            t.startValue = t.endValue;
        }

        // OnWaypointChange gets the index of the waypoint the tween now leaves (0 = its start position), once for each one passed.
        public override void EvaluateAndApply(TweenerCore<Vector3, Path, PathOptions> t, float easedPosition)
        {
            int now;
            t.setter(t.endValue.GetPoint(easedPosition, out now));
            while (segment != now)
            {
                segment += segment < now ? 1 : -1;
                if (t.onWaypointChange != null)
                {
                    t.onWaypointChange(segment);
                }
            }
        }
    }
}
