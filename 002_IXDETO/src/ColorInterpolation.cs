/*
 * Fades a material colour property from from to to once ChangeColor is called, and puts from back
 * when the component is destroyed. ChangeColor fixes a time window and schedules Interpolate every
 * 0.05 s. Each Interpolate call maps the current time into that window and lerps the two colours.
 */
using UnityEngine;

public class ColorInterpolation : MonoBehaviour
{
    public string uniforColorName;

    public Color from;
    public Color to;

    public float interpolationSpeed;

    public Material mat;

    public float delay;

    private float startTime;
    private float endTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ChangeColor()
    {
        // The window opens after delay and lasts interpolationSpeed seconds. For example, delay 1
        // and speed 2 at time 10 give a window from 11 to 13.
        startTime = Time.time + delay;
        endTime = startTime + (1.0f * interpolationSpeed);

        InvokeRepeating("Interpolate", delay, 0.05f);
    }

    /// <summary>
    /// Linear mapping, for example remap(11, 13, 0, 1, 12) = 0.5.
    /// </summary>
    float remap(float low1, float high1, float low2, float high2, float value)
    {
        return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
    }

    void Interpolate()
    {
        // The final call still sets the colour below, and Color.Lerp clamps t to 1, so the fade
        // ends on to.
        if (Time.time >= endTime)
        {
            CancelInvoke("Interpolate");
        }
            

        mat.SetColor(uniforColorName, Color.Lerp(from, to , remap(startTime, endTime, 0.0f, 1.0f, Time.time)));
    }

    void OnDestroy()
    {
        mat.SetColor(uniforColorName, from);
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
