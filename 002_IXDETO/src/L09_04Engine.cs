/*
 * Swings a pendulum rope about its local z axis in damped oscillations, times them with a
 * ModernTimer, and computes the period T and gravitational acceleration g from the timer reading.
 * Public flags polled in Update start the swing, the pull-aside, the return toward zero, a reset
 * or a bare calculation; each flag is cleared right after its action runs, so setting it once acts
 * once. Every frame, the sphere is placed on dotSphere and turned toward the rope.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L09_04Engine : MonoBehaviour
{
    public GameObject rope;
    public GameObject sphere;
    public GameObject dotSphere;

    public float speed = 0.1f;
    public float speedDampingFactor = 0.2f;

    /// <summary>
    /// Current z angle in degrees written to the rope by RopeEngine. A new run starts it at −30.
    /// </summary>
    float step = -30;
    /// <summary>
    /// Peak positive angle of the current swing. Each peak reached lowers it by speedDampingFactor,
    /// and RopeEngine stops once it falls to zero.
    /// </summary>
    float dampingFactor = 27.5f;

    float M = 6 * Mathf.Pow(10, 23);

    float r = 6371 * 1000;

    float G = 6.6742f * Mathf.Pow(10, -11);

    /// <summary>
    /// Rope length used in the g formula.
    /// </summary>
    float l = 0.16f;

    /// <summary>
    /// Divisor that turns the timer reading into the period T.
    /// </summary>
    float N = 10;

    public bool goAnimationRope;
    public bool delaySphere;

    public bool resetObject;

    public bool animationNullZone;

    public bool calculation;



    public ModernTimer timer;
    public float time;

    public float t;

    public float T;

    public float g;

    int numberOfOscillations;

    float a;

    void Start()
    {

    }

    void Update()
    {
        if (goAnimationRope)
        {
            // Restores the starting angle, zero velocity and full amplitude, so a repeated start
            // behaves like the first one.
            numberOfOscillations = 0;
            timer.Play();
            step = -30;
            a = 0;
            dampingFactor = 27.5f;

            // RopeEngine is started by name; ResetObject's StopAllCoroutines ends it.
            StartCoroutine("RopeEngine");
            goAnimationRope = false;
        }

        if (delaySphere)
        {
            StartCoroutine("AnimationDelaySphere");
            delaySphere = false;
        }

        if (resetObject)
        {
            ResetObject();
            resetObject = false;
        }

        if (animationNullZone)
        {
            StartCoroutine("AnimationNullZone");
            animationNullZone = false;
        }

        if (calculation)
        {
            Calculation();
            calculation = false;
        }

        sphere.transform.position = dotSphere.transform.position;

        sphere.transform.LookAt(rope.transform);
    }

    IEnumerator RopeEngine()
    {
        // Each pass advances the swing by one Apluse step, writes the angle, and waits at least
        // 0.01 s. It ends once the count passes 20 or the amplitude reaches zero.
        while (numberOfOscillations <= 20)
        {
            Apluse();

            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);

            if (dampingFactor <= 0)
            {
                Calculation();
                break;
            }
        }
    }

    IEnumerator AnimationDelaySphere()
    {
        // This local step hides the field, so the pull-aside leaves the swing state untouched. It
        // writes −1 down to −31 in 1° steps.
        float step = 0f;
        while (step >= -30)
        {
            step -= 1;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }
    }



    /// <summary>
    /// Integrates the swing: a grows by speed while the rope's rotation z component is negative and
    /// shrinks while it is zero or positive, and step advances by a. Starting from −30 with speed
    /// 0.1, the first frames give step −29.9, −29.7, −29.4.
    /// </summary>
    void Apluse()
    {
        if (rope.transform.localRotation.z < 0)
        {
            a += speed;
            step += a;
        }

        if (rope.transform.localRotation.z >= 0)
        {
            a -= speed;
            step += a;

            // At a positive peak, the amplitude drops by 0.2 (27.5 becomes 27.3), step is clamped
            // to it, and one oscillation is counted.
            if (step >= dampingFactor)
            {
                dampingFactor -= speedDampingFactor;
                step = dampingFactor;
                numberOfOscillations += 1;

                // At the twentieth count, the timer is paused, so the reading Calculation takes
                // covers exactly those counted swings.
                if (numberOfOscillations >= 20)
                {                    
                    timer.Pause();
                    Calculation();     
                }
            }
        }
    }



    IEnumerator AnimationNullZone()
    {
        // Starts from a copy of the current swing angle and steps it down by 1° toward zero. It
        // ends at −1, and does nothing if the angle is already negative.
        float step = this.step;
        while (step >= 0)
        {
            step -= 1;
            rope.transform.localRotation = Quaternion.Euler(rope.transform.localRotation.x, rope.transform.localRotation.y, step);
            yield return new WaitForSeconds(0.01f);
        }

    }



    void Calculation()
    {
        t = timer.CurrentTime;

        // A timer reading of 12 s gives T = 1.2 s and g = 0.16·4·π²/1.44 ≈ 4.39. A zero reading
        // makes g infinite.
        T = t / N;

        g = l * 2 * 2 * Mathf.Pow(Mathf.PI, 2) / Mathf.Pow(T, 2);

        Debug.Log(string.Format("g={0} T={1} t={2}", g, T, t));
    }



    /// <summary>
    /// Clears both start flags, zeroes the timer, levels the rope and stops every coroutine. step,
    /// a and dampingFactor keep their values until the next start restores them.
    /// </summary>
    void ResetObject()
    {
        goAnimationRope = false;
        delaySphere = false;
        timer.Reset();

        rope.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        StopAllCoroutines();
    }
}
