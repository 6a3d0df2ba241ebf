// Stand-in for DOTween (DG.Tweening), which can't be had here: the options of the vector, rotation and path tweens.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
    }

    public struct QuaternionOptions
    {
        public RotateMode rotateMode;
    }

    public struct PathOptions
    {
        public PathMode mode;
    }
}
