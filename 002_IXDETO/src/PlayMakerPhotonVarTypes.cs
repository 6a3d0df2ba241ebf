/// <summary>
/// Nine value types, numbered 0 to 8, running from Bool to Color.
/// </summary>
public enum PlayMakerPhotonVarTypes
{
    Bool = 0,
    Int = 1,
    Float = 2,
    String = 3,
    Vector2 = 4,
    Vector3 = 5,
    Quaternion = 6,
    Rect = 7,
    Color = 8
}
