/*
 * After StartDelay seconds, moves a Slider's value by Step each frame from the chosen bound toward
 * the other, between LowTreshold and HightTreshold; isMove is true while it runs.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Slider))]
public class MoveSliderValue : MonoBehaviour
{
    public float Step;
    public float LowTreshold;
    public float HightTreshold;
    public float StartDelay;
    float current;
    Slider slider;
    [HideInInspector]
    public bool isMove = false;
    public Bound StartFrom = Bound.Top;

    public enum Bound
    {
        Top,
        Bottom,
    }

    void OnEnable()
    {
        slider = GetComponent<Slider>();
        // Each enable schedules a fresh run; StopMove cancels both a pending call and a running
        // coroutine.
        Invoke("Call", StartDelay);
    }

    void Call()
    {
        isMove = true;
        if (StartFrom == Bound.Top)
        {
            current = HightTreshold;
            StartCoroutine(TickNegative());
        }
        else
        {
            current = LowTreshold;
            // When the slider's object is inactive no coroutine starts and isMove stays true until
            // StopMove.
            if (slider.gameObject.activeSelf)
            {
                StartCoroutine(TickPositive());
            }
        }

    }

    public void StopMove()
    {
        StopAllCoroutines();
        CancelInvoke("Call");
        isMove = false;
    }

    IEnumerator TickPositive()
    {
        while (current < HightTreshold)
        {
            current += Step;
            slider.SetValue(current);
            yield return null;
        }
        isMove = false;
    }

    IEnumerator TickNegative()
    {
        // The last step can pass the bound: from 1 down to 0 with Step 0.3 the values are 0.7,
        // 0.4, 0.1, -0.2. Step must be positive for either loop to end.
        while (current > LowTreshold)
        {
            current -= Step;
            slider.SetValue(current);
            yield return null;
        }
        isMove = false;
    }
}
