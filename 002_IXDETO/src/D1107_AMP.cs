/*
 * Moves two needle transforms and tints a lamp from a supply value and two selector positions. The
 * supply's, s1's and s2's callbacks all point to one handler, which recomputes everything on any
 * change. The supply needle follows the supply alone, while the second needle, the lamp and the UI
 * follow the supply times (s2 + 1) / (s1 + 1).
 */
using UnityEngine;

public class D1107_AMP : MonoBehaviour
{
    public SwitchWings s1;
    public SwitchWings s2;

    public D1107_PowerSupply PowerSupply;

    public float rotMin = 90, rotMax = 195;
    public float speed = 1;
    Quaternion currentRot;
    public Material lamp;
    float max;
    Color clr;
    D1107_UIElements uiElements;

    // Use this for initialization
    void Start()
    {
        uiElements = FindObjectOfType<D1107_UIElements>();
        currentRot = transform.localRotation;
        // Plain assignment replaces any handler already set on the supply.
        PowerSupply.EvenChangeValue = CustomeUpdateS2;
        clr = lamp.GetColor("_TintColor");
        if (s1 == null || s2 == null)
            return;
        s1.EvenChangeValue = CustomeUpdateS2;
        s2.EvenChangeValue = CustomeUpdateS2;

    }

    void CustomeUpdateS2(params Transform[] obj)
    {
        // Supply 0 to 6 maps to 0 to 1, so 3 gives 0.5 and, with the default limits, a needle
        // angle of 90 + 0.5 * 105 = 142.5.
        float v1 = PowerSupply.current.Remap(0, 6, 0, 1);
        v1 = Mathf.Clamp01(v1);
        if (obj.Length > 1)
            obj[1].localRotation = Quaternion.Euler(currentRot.eulerAngles.x, Mathf.Clamp(v1.Remap(0, 1, rotMin, rotMax), rotMin, rotMax), currentRot.eulerAngles.z);
        // Without both selectors only the supply needle follows.
        if (s1 == null || s2 == null)
            return;
        max = s2.count;
        // Selector indices start at 0, so positions s1 = 0 and s2 = 1 give (1 + 1) / (1 + 0) = 2.
        float v = ((1f + s2.current) / (1f + s1.current));

        float vLast = (v * v1);
        vLast = Mathf.Clamp(vLast, 0, 6);
        // obj needs at least one element here, and any vLast above 1 still pins the needle at
        // rotMax.
        obj[0].localRotation = Quaternion.Euler(currentRot.eulerAngles.x, Mathf.Clamp(vLast.Remap(0, 1, rotMin, rotMax), rotMin, rotMax), currentRot.eulerAngles.z);
        uiElements.Apply(s1.current, s2.current, PowerSupply.current, vLast.Remap(0, 1, 0, 6));
        lamp.SetColor("_TintColor", new Color(clr.r, clr.g, clr.b, vLast.Remap(0, 1, 0, 0.5f)));
    }

    void OnDestroy()
    {
        lamp.SetColor("_TintColor", clr);
    }
}
