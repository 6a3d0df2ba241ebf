/*
 * Fades a particle system's start colour toward color[index] over lerpCTime[index] seconds,
 * stepping every 0.025 s through InvokeRepeating and snapping to the exact target once the time is
 * up.
 */
using UnityEngine;

public class ChangeParticleColor : MonoBehaviour 
{
    public Color[] color;
    public float[] lerpCTime;

    Color startColor;
    float startTime, endTime;
    int arg = -1;

    public void ChangeColor(int index)
    {
        startTime = Time.time;
        // lerpCTime is read before index is checked against color, so index must be valid for both
        // arrays.
        endTime = startTime + lerpCTime[index];
        startColor = GetComponent<ParticleSystem>().startColor;
        if (index < color.Length)
        {
            arg = index;
            InvokeRepeating("Interpolate", 0, 0.025f);

        }
    }

	public void Fake()
	{

	}

    float remap(float low1, float high1, float low2, float high2, float value)
    {
        // Linear rescale, e.g. remap(2, 4, 0, 1, 3) returns 0.5, halfway through the fade.
        return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
    }
    void Interpolate()
    {
        if (Time.time > endTime)
        {
            GetComponent<ParticleSystem>().startColor = color[arg];
            // Stops the repeating call so the fade ends on the exact target colour.
            CancelInvoke("Interpolate");
            return;
        }
        GetComponent<ParticleSystem>().startColor = Color.Lerp(startColor, color[arg], remap(startTime, endTime, 0f, 1f, Time.time));
    }
	// Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
