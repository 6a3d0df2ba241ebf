/*
 * Animates an experiment rig: it turns the key, swings the A and V arrows and raises the mercury
 * column to the scale for levelTemperature, then computes P = U·I, A = P·r, Q = 4200·mWater·(t −
 * t0) and n = Q/A. One-shot flags polled in Update start the key animation, reset the scene or
 * rerun the calculation, and each flag is cleared after one use. The key coroutine starts the
 * timer and both arrow coroutines, waits five seconds, then starts the mercury coroutine. The
 * mercury coroutine pauses the timer, stores its time and calls the calculation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationElectricScript : MonoBehaviour
{
    public GameObject electricKey;
    public GameObject mercury;
    public GameObject arrowA;
    public GameObject arrowV;
    public ModernTimer timer;

    public bool animationKey;
    public bool resetObject;
    public bool calculetion;

    public float U =  300.0f;
    public float I = 4.0f;
    public float t0;
    public float t;
    public float P;
    public float A;
    public float Q;
    public float n;
    public float r;
    public float mWater = 0.15f;
    public string tempWater;
    float time;
    public float finalStepArrowA = -10.0f;
    public float finalStepArrowV = -10.0f;
    public float speedArrowA = 1.0f;
    public float speedArrowV = 1.0f;
    public float speedMercury = 0.001f;
    public int levelTemperature = 32;

    // Start is called before the first frame update
    void Start()
    {
        // Start reapplies U and I, overriding any values set in the Inspector.
        U =  300.0f;
        I = 4.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(animationKey)
        {
            StartCoroutine(AnimationKey());
            animationKey = false;
        }

        if(resetObject)
        {
            ResetObject();
            resetObject = false;
        }

        if(calculetion)
        {
            Сalculation();
            calculetion = false;
        }
    }

    /// <summary>
    /// Maps a temperature to the mercury's z scale as 1.09 + 0.04 per degree, so the default 32
    /// gives 1.09 + 1.28 = 2.37. It also clears tempWater as a side effect.
    /// </summary>
    float ConvertScaleTemperature(int temperature)
    {
        tempWater = string.Empty;
        float step = 0.0f;
        float b = temperature * 0.04f;
        step = 1.09f + b;
        return step;
    }

    /// <summary>
    /// Inverts ConvertScaleTemperature from the current z scale and rounds to whole degrees, so z =
    /// 2.37 gives (2.37 − 1.09) / 0.04 = 32.
    /// </summary>
    public string ConvertOnlinetemperature()
    {
        int temperatureWater = Mathf.RoundToInt((mercury.transform.localScale.z - 1.09f)/0.04f);
        Debug.Log(temperatureWater);
        return temperatureWater.ToString();
    }

    /// <summary>
    /// Lowers the key's y angle by one degree every 0.01 s, starting from 106.9. The check runs
    /// before the decrement, so the last applied angle is 87.9, after 19 steps.
    /// </summary>
    IEnumerator AnimationKey()
    {
        float step = 106.9f;
        while (step >= 88) 
        {
            step = step - 1;
            electricKey.transform.localRotation = Quaternion.Euler(0, step, 270);
            yield return new WaitForSeconds(0.01f);
        }

        // The timer starts only after the key has finished turning.
        timer.Play();

        StartCoroutine(AnimationA());
        StartCoroutine(AnimationV());

        // The arrows move meanwhile, and these five seconds count on the already running timer.
        yield return new WaitForSeconds(5.0f);

        StartCoroutine(AnimationMecury());
    }

    /// <summary>
    /// With the defaults of 1 and -10, the angle goes from 43.9 down to -10.1 in 54 steps of 0.01
    /// s.
    /// </summary>
    IEnumerator AnimationA()
    {
        float step = 43.9f;
        while (step >= finalStepArrowA)
        {
            step = step - speedArrowA;
            arrowA.transform.localRotation = Quaternion.Euler(15f, 0, step);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// With the defaults, the angle goes from 43 down to -11 in 54 steps.
    /// </summary>
    IEnumerator AnimationV()
    {
        float step = 43f;
        while (step >= finalStepArrowV)
        {
            step = step - speedArrowV;
            arrowV.transform.localRotation = Quaternion.Euler(11.45908f, 0.9753198f, step);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Grows z by speedMercury every 0.1 s until it passes the target scale. From the reset value
    /// 1.93 to 2.37 at 0.001 per step, that is about 441 steps, roughly 44 s.
    /// </summary>
    IEnumerator AnimationMecury()
    {
         
        while (mercury.transform.localScale.z <= ConvertScaleTemperature(levelTemperature))
        {
            mercury.transform.localScale = mercury.transform.localScale + new Vector3(0, 0, speedMercury);
            yield return new WaitForSeconds(0.1f);
        }

        timer.Pause();
        time = timer.CurrentTime;

        Сalculation();
    }

    /// <summary>
    /// Uses t = levelTemperature, not the mercury reading. For 50 s: P = 1200, A = 60000, Q =
    /// 4200·0.15·11 = 6930, n ≈ 0.1155.
    /// </summary>
    void Сalculation()
    {
        mWater = 0.15f;
        t0 = 21;
        r = time;
        t = levelTemperature;
        P = U * I;
        A = P * r;
        Q = 4200 *  mWater * (t - t0);
        n = Q / A;
    }
    
    /// <summary>
    /// Returns every part to the pose the coroutines start from. Mercury z = 1.93 maps to (1.93 −
    /// 1.09) / 0.04 = 21 degrees, matching t0. Coroutines that are already running are not stopped
    /// here.
    /// </summary>
    void ResetObject()
    {
        animationKey = false;
        electricKey.transform.localRotation = Quaternion.Euler(0, 106.9f, 270);
        arrowA.transform.localRotation = Quaternion.Euler(15f, 0, 43.9f);
        arrowV.transform.localRotation = Quaternion.Euler(11.45908f, 0.9753198f, 43f);
        mercury.transform.localScale = new Vector3(1.151974f, 1.151974f, 1.93f);
        timer.Reset();
    }
}
