// Stand-in for DOTween (DG.Tweening), which can't be had here: the life stages of a tween.
namespace DG.Tweening.Core.Enums
{
    public enum TweenState
    {
        // Created, start value not read yet (that happens on its first frame).
        Waiting,
        Playing,
        Killed
    }
}
