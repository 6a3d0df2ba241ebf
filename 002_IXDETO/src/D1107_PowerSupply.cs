/*
 * Maps ControlSlider's 0 to 1 value linearly onto min..max, stores it in current, shows it with
 * two decimals if Display is set, and passes ObjToControll to EvenChangeValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class D1107_PowerSupply : MonoBehaviour
{

    public float min;
    public Text Display;
    public Slider ControlSlider;
    public float max = 1.5f;
    public float current;
    public Transform[] ObjToControll;
    public D1107_PowerSupply.OnChangeValue EvenChangeValue;
    public delegate void OnChangeValue(params Transform[] obj);

    void Start()
    {
        ControlSlider.evenChangeValue = value =>
        {
            current = value.Remap(0, 1, min, max);
            if (Display != null)
                Display.text = current.ToString("00.00");
            // Invoking a null delegate throws, so a handler must be assigned before the slider
            // first reports a change.
            EvenChangeValue(ObjToControll);
        };
    }
}
