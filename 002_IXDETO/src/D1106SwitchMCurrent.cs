/*
 * Shows the objects in objcts one at a time and moves to the next every SwitchRate seconds from
 * Update. Between switches it sets the "_TintColor" alpha of mtl from a sine of the interval's
 * progress, and OnDestroy puts back the color read in Start. FloatExtention provides the linear
 * Remap that this and other scripts use.
 */
using UnityEngine;

public class D1106SwitchMCurrent : MonoBehaviour {

    public Transform[] objcts;
    public int startAt;
    int objctsLength;
    int current;
    Color clr;
    public Material mtl;

    [Range(0, 1)]
    public float SwitchRate=0.2f;

    
    float startTime, endTime;
	// Use this for initialization
	void Start () {
	    clr=mtl.GetColor("_TintColor");
        foreach (Transform item in objcts)
        {
            item.gameObject.SetActive(false);
        }
        objctsLength=objcts.Length;
        // startAt must be a valid index, and every other object was hidden just before.
        objcts[startAt].gameObject.SetActive(true);
        current=startAt;
	}

    void Switch()
    {
        objcts[current].gameObject.SetActive(false);
        current++;
        // Wraps past the last index, so with 3 objects the order from 0 runs 1, 2, 0, 1.
        if (current > objctsLength - 1)
            current = 0;
        objcts[current].gameObject.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
        // endTime starts at 0, so the first Update switches at once.
        if (endTime <= Time.time)
        {
            startTime = Time.time;
            endTime = startTime + SwitchRate;
            Switch();
        }
        else
        {
            // c goes from 0 to 1 across the current interval.
            float c = FloatExtention.Remap(Time.time, startTime, endTime, 0, 1);
            float diafor = current - 1 * (1f / (objctsLength - 1));
            float c1 =Mathf.Sin( diafor* FloatExtention.Remap(1+c, 0, objctsLength-1, 0, Mathf.PI));
            mtl.SetColor("_TintColor",new Color(clr.r,clr.g,clr.b, c1));
        }
	}
    void OnDestroy()
    {
        mtl.SetColor("_TintColor", clr);
    }

}

public static class FloatExtention
{
    /// <summary>
    /// Linear map with no clamping: Remap(0.5, 0, 1, 90, 195) = 90 + 0.5 * 105 = 142.5. Equal low1
    /// and high1 divide by zero and give infinity or NaN.
    /// </summary>
    public static float Remap(this float value, float low1, float high1, float low2, float high2)
    {
        return (low2 + (value - low1) * (high2 - low2) / (high1 - low1));
    }
    public static float Remap(this int value, float low1, float high1, float low2, float high2)
    {
        return (low2 + (value - low1) * (high2 - low2) / (high1 - low1));
    }

    /// <summary>
    /// Subtracts the value truncated toward zero, so negative inputs give a result of zero or
    /// below: Frac(-1.25) = -0.25.
    /// </summary>
    public static float Frac(this float value)
    {
        return value - (long)(value);
    }
}
