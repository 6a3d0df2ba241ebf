// Stand-in for DOTween (DG.Tweening), which can't be had here: the Transform shortcuts the game calls (DOLocalMove, DOScale, DOLocalRotate, DOLocalPath, DOKill).
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, unlike DOTween, where true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(new VectorPlugin(), () => target.localPosition, x => target.localPosition = x, endValue, duration, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(new VectorPlugin(), () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration, target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = DOTween.To(new QuaternionPlugin(), () => target.localRotation, x => target.localRotation = x, endValue, duration, target);
            t.plugOptions.rotateMode = mode;
            return t;
        }

        // Linear paths only, so resolution (the subdivision of curved paths) has nothing to do.
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var t = DOTween.To(new PathPlugin(), () => target.localPosition, x => target.localPosition = x, new Path(pathType, path), duration, target);
            t.plugOptions.mode = pathMode;
            return t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillByTarget(target, complete);
        }
    }
}
