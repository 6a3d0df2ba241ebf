/*
 * Keeps exactly one of three mount objects active, driven by boolean flags set from outside, for
 * example in the Inspector. Update checks each flag every frame, runs the matching switch and
 * clears the flag, so each request fires once. If several flags are set in the same frame, the
 * later check wins: mount2 beats mount1, and mount1 beats mount0.
 */
using UnityEngine;

public class ActivateMount : MonoBehaviour
{
    public GameObject mount0;
    public GameObject mount1;
    public GameObject mount2;
    public bool activateMount0;
    public bool activateMount1;
    public bool activateMount2;

    void Update()
    {
        if(activateMount0)
        {
            ActivateMount0();
            activateMount0 = false;
        }

        if (activateMount1)
        {
            ActivateMount1();
            activateMount1 = false;
        }

        if (activateMount2)
        {
            ActivateMount2();
            activateMount2 = false;
        }
    }

    void ActivateMount0()
    {
        mount0.SetActive(true);
        mount1.SetActive(false);
        mount2.SetActive(false);
    }

    void ActivateMount1()
    {
        mount0.SetActive(false);
        mount1.SetActive(true);
        mount2.SetActive(false);
    }

    void ActivateMount2()
    {
        mount0.SetActive(false);
        mount1.SetActive(false);
        mount2.SetActive(true);
    }
}
