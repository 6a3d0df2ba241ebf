/*
 * Gradient direction options are numbered 0 to 3, and the mode is either Global or Local.
 */
namespace UnityEngine.UI.Extensions
{
    public enum GradientDir
    {
        Vertical = 0,
        Horizontal = 1,
        DiagonalLeftToRight = 2,
        DiagonalRightToLeft = 3
    }

    public enum GradientMode
    {
        Global = 0,
        Local = 1
    }
}
