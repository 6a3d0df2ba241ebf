/*
 * Scales a field ring uniformly and turns it -90° or 90° about x for the two polarities. A new
 * SCALE_RATE is applied on the next Update, while SetScaleRate applies at once without touching
 * SCALE_RATE.
 */
using UnityEngine;

public class OerstedMachine2FieldCircle : MonoBehaviour
{
    [Range(1, 2)]
    public float SCALE_RATE = 1;
    private float oldScale = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (oldScale != SCALE_RATE)
        {
            SetScaleRate(SCALE_RATE);
            oldScale = SCALE_RATE;
        }
    }

    public void SetScaleRate(float scaleRate)
    {
        transform.localScale = Vector3.one * scaleRate;
    }

    public void SetPlus()
    {
        transform.localRotation = Quaternion.Euler(-90, 0, 0);
    }

    public void SetMinus()
    {
        transform.localRotation = Quaternion.Euler(90, 0, 0);
    }

}
