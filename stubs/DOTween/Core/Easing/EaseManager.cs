// Stand-in for DOTween (DG.Tweening), which can't be had here: the easing curves of the Ease values the game uses.
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        // Maps the linear position 0..1 within a loop to the eased position.
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
