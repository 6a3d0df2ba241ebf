// Stand-in for DOTween (DG.Tweening), which can't be had here: the tween base classes, their per-frame advance, and the enums and callbacks the game uses.
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Only two of DOTween's ease types are defined here. The real enum has many more, such as
    /// Linear and InSine.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InOutSine
    }

    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360 and WorldAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    /// <summary>
    /// DOTween also offers CatmullRom and CubicBezier paths.
    /// </summary>
    public enum PathType
    {
        Linear
    }

    /// <summary>
    /// DOTween's PathMode also has Ignore, TopDown2D and Sidescroller2D.
    /// </summary>
    public enum PathMode
    {
        Full3D
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal TweenState state = TweenState.Waiting;
        float elapsed;

        // Start values are read on the tween's first frame, as the real library does.
        internal abstract void Startup();

        internal abstract void Apply(float easedPosition);

        // Moves the tween on by deltaTime; returns false once it is dead.
        internal bool Advance(float deltaTime)
        {
            // A tween whose target object was destroyed dies with it.
            if (state == TweenState.Killed || (target is UnityEngine.Object o && o == null))
            {
                state = TweenState.Killed;
                return false;
            }
            if (state == TweenState.Waiting)
            {
                Startup();
                state = TweenState.Playing;
            }
            elapsed += deltaTime;
            GoTo(elapsed);
            if (loops >= 0 && elapsed >= duration * loops)
            {
                state = TweenState.Killed;
                if (onComplete != null)
                {
                    onComplete();
                }
                return false;
            }
            return true;
        }

        void GoTo(float time)
        {
            int loop;
            float position;
            if (duration <= 0f || (loops >= 0 && time >= duration * loops))
            {
                loop = loops < 0 ? 0 : loops - 1;
                position = 1f;
            }
            else
            {
                loop = (int)(time / duration);
                position = (time - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                position = 1f - position;
            }
            Apply(EaseManager.Evaluate(easeType, position));
        }

        internal void Kill(bool complete)
        {
            if (state == TweenState.Killed)
            {
                return;
            }
            if (complete && loops >= 0)
            {
                if (state == TweenState.Waiting)
                {
                    Startup();
                }
                elapsed = duration * loops;
                GoTo(elapsed);
                state = TweenState.Killed;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            state = TweenState.Killed;
        }
    }

    public abstract class Tweener : Tween
    {
    }
}
