/// <summary>
/// NonDefine is 0, the enum's default value, and the directions are numbered 1 to 6.
/// </summary>
public enum PlaygroundPathDirection
{
    NonDefine = 0,
    Right = 1,
    Left = 2,
    Up = 3,
    Down = 4,
    Upward = 5,
    Downward = 6
}
