/*
 * Stops all listed particle systems at start, then starts them one at a time, in array order, with
 * each enableEmission call. StartScene plays this object's animation.
 */
using UnityEngine;

public class D07_14_logic : Demo
{
    public ParticleSystem[] s;
    int index;
    void Start()
    {
        foreach (ParticleSystem p in s)
        {
            p.Stop();
        }
    }
    public void enableEmission()
    {
        // Once every system has started, further calls do nothing; index is never reset.
        if (index >= s.Length)
            return;
        s[index].Play();
        index++;
    }
    void Update()
    {
    }
    public void StartScene()
    {
        GetComponent<Animation>().Play();
    }
}
