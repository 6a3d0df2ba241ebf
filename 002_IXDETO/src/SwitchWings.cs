/*
 * Shows one of TurnsGameObjects as the selected position. Each slider change maps the 0 to 1 value
 * to the nearest index, hides the old object, shows the new one and passes AffecTransforms to
 * EvenChangeValue.
 */
using UnityEngine;

public class SwitchWings : MonoBehaviour
{

    public Slider ControlSlider;
    public GameObject[] TurnsGameObjects;
    public Transform[] AffecTransforms;
    public int current;
    public int count;

    public SwitchWings.OnChangeValue EvenChangeValue;
    public delegate void OnChangeValue(params Transform[] obj);

    // Use this for initialization
    void Start()
    {
        count = TurnsGameObjects.Length;
        foreach (var item in TurnsGameObjects)
        {
            item.SetActive(false);
        }
        // current, set in the inspector, must be a valid index.
        TurnsGameObjects[current].SetActive(true);
        ControlSlider.evenChangeValue = value =>
        {
            if (current < count)
            {

                TurnsGameObjects[current].SetActive(false);
                // With 5 positions, a value of 0.6 gives round(2.4) = 2.
                current = Mathf.RoundToInt(value.Remap(0, 1, 0, count-1));
               if(current>=count)    
                   current = count;
               
                TurnsGameObjects[current].SetActive(true);
            }

            // EvenChangeValue must be assigned before the slider first changes, or invoking it
            // throws.
            EvenChangeValue(AffecTransforms);

        };

    }

    // Update is called once per frame
    void Update()
    {

    }
}
