/*
 * Simulates a pendulum so its period and frequency can be measured. Public flags polled in Update
 * start the swing, pull the sphere aside, choose one of three rope lengths, or reset. The swing
 * alternates two coroutines that sweep the rope's z angle across ±subtrahend in 2° steps,
 * shrinking the amplitude by 2° after each forward sweep. After justOscillations return sweeps,
 * the timer is paused, T and V are computed, the rope is eased back, and OnAnimationFinish fires;
 * OnSphereDelayed fires when the pull-aside ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Lab_09_02_Engine : MonoBehaviour
{
    const float G = 9.8f;
    public GameObject rope;
    public GameObject sphere;

    public GameObject dotSphere;

    /// <summary>
    /// Period in seconds and frequency in hertz, written by Calculation.
    /// </summary>
    public float T;
    public float V;

    public bool ropeAnimation;

    public bool delaySphere;

    public bool resetObject;

    /// <summary>
    /// Each length flag sets the rope's y scale and its starting amplitude: 1.6 gives 30°, 1.2
    /// gives 20°, 2.0 gives 35°.
    /// </summary>
    public bool length16Enable;

    public bool length12Enable;

    public bool length20Enable;

    // для подсчета колиечства пройденных полных колебаний(в одну сторону) 
    public int justOscillations = 10;

    public ModernTimer timer;
    public float time;


    /// <summary>
    /// Current swing amplitude in degrees. It shrinks during a run and is restored from
    /// startSubtrahend when the run ends.
    /// </summary>
    public float subtrahend = 30;


    public UnityEvent OnSphereDelayed;

    public UnityEvent OnAnimationFinish;

    int numberOscillations;

    /// <summary>
    /// Amplitude captured at the start of a run, so it can be restored afterwards.
    /// </summary>
    float startSubtrahend;


    void Start()
    {
    }

    void Update()
    {
        if (ropeAnimation)
        {
            numberOscillations = 0;
            startSubtrahend = subtrahend;
            // The sweeps are started by name so StopCoroutine("AnimationSpherePluse") can stop the
            // next one once the count is reached.
            StartCoroutine("AnimationSpherePluse");
            timer.Play();
            ropeAnimation = false;
        }

        if (delaySphere)
        {
            StartCoroutine("AnimationDelaySphere");
            delaySphere = false;
        }

        if (length16Enable)
        {
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, 1.6f, rope.transform.localScale.z);
            subtrahend = 30;
            length16Enable = false;
        }

        if (length12Enable)
        {
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, 1.2f, rope.transform.localScale.z);
            subtrahend = 20;
            length12Enable = false;
        }

        if (length20Enable)
        {
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, 2.0f, rope.transform.localScale.z);
            subtrahend = 35;
            length20Enable = false;
        }

        if (resetObject)
        {
            ResetObject();
            resetObject = false;
        }

        sphere.transform.position = dotSphere.transform.position;
        sphere.transform.LookAt(rope.transform);
    }

    IEnumerator AnimationSpherePluse()
    {
        // анимация +30
        float step = -subtrahend;
        // The last pass runs at step = subtrahend and overshoots by 2, so an amplitude of 30
        // writes −28 through 32.
        while (step <= subtrahend)
        {
            step += 2;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }

        // наименьшее колебание = 0
        subtrahend -= 2;

        // From 30, the amplitude after the k-th forward sweep is 30 − 2k, so a count of 10 is
        // reached at amplitude 10. This branch ends only runs whose amplitude runs out first: the
        // timer keeps running and no event is raised.
        if (subtrahend <= 0f)
        {
            StopAllCoroutines();
            subtrahend = startSubtrahend;
            yield break;
        }

        StartCoroutine("AnimationSphereMinus");
    }

    IEnumerator AnimationSphereMinus()
    {
        // анимация -30
        float step = subtrahend;
        while (step >= -subtrahend)
        {
            step -= 2;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }

        numberOscillations++;

        // The next forward sweep starts before the count check. StartCoroutine runs it up to its
        // first yield, so one rotation step is applied before it is stopped.
        StartCoroutine("AnimationSpherePluse");

        if (numberOscillations == justOscillations)
        {
            StopCoroutine("AnimationSpherePluse");

            timer.Pause();

            time = timer.CurrentTime;

            Calculation();

            subtrahend = startSubtrahend;

            StartCoroutine("AnimationNullZone");
        }
    }

    IEnumerator AnimationDelaySphere()
    {
        float step = 0f;
        // Writes −1 down to −31 in 1° steps, then raises OnSphereDelayed.
        while (step >= -30)
        {
            step -= 1;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }
        OnSphereDelayed.Invoke();
    }

    IEnumerator AnimationNullZone()
    {
        // The start angle depends on the rope's y scale, not on its current rotation. With scale
        // 1.6, this writes −1.6, −0.6 and 0.4, then raises OnAnimationFinish.
        float step = -rope.transform.localScale.y - 1;
        while (step <= 0)
        {
            step += 1f;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }
        OnAnimationFinish.Invoke();
    }


    /// <summary>
    /// With time 15 s and 10 oscillations, T = 1.5 s and V ≈ 0.667 Hz. A zero time makes V
    /// infinite.
    /// </summary>
    void Calculation()
    {
        // T - период в секунду
        T = time / justOscillations;

        // V - частота в Герцах
        V = justOscillations / time;
    }

    /// <summary>
    /// Clears both start flags, zeroes the timer, levels the rope and stops every running sweep or
    /// easing coroutine, so neither event is raised afterwards.
    /// </summary>
    void ResetObject()
    {
        ropeAnimation = false;
        delaySphere = false;
        timer.Reset();

        rope.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        StopAllCoroutines();
    }
}
