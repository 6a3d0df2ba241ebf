/*
 * Slider knob for a rheostat: dragging moves it along local x between MinX and MaxX and keeps a
 * fraction from 0 to 1. It reports that fraction through OnValueChange only past a threshold.
 * Value sets the knob position directly without reporting.
 */
using System;
using UnityEngine;

public class ReostatBehaviourHandle : MonoBehaviour
{
    public Action<float> OnValueChange;

    /// <summary>
    /// Local-x travel limits of the knob; Value 0 is MinX and 1 is MaxX.
    /// </summary>
    public float MinX = -0.03483726f;
    public float MaxX = 0.0357f;

    private float val;

    public float Value
    {
        get => val;
        set
        {
            val = value;
            // Resetting oldValue means the next drag is measured from this set value.
            oldValue = value;
            var localPosition = transform.localPosition;
            localPosition.x = val * (MaxX-MinX) + MinX;
            transform.localPosition = localPosition;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    private Vector3 screenPoint;

    private void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    }

    private float oldValue;

    private void OnMouseDrag()
    {
        if (!Playground.Instance.IsReostatEnable)
            return;
        var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        // The pointer is brought into the parent's local space; only x is kept, so the knob stays
        // on its rail.
        curPosition = transform.parent.InverseTransformPoint(curPosition);
        curPosition =
            new Vector3(curPosition.x, transform.localPosition.y, transform.localPosition.z);

        if (curPosition.x < MinX)
            curPosition.x = MinX;
        if (curPosition.x > MaxX)
            curPosition.x = MaxX;

        transform.localPosition = curPosition;
        // Clamping above keeps the fraction within 0 to 1.
        val = (curPosition.x - MinX) / (MaxX-MinX);

        
        
        // Changes are reported only after they exceed 0.025, which is 2.5% of the travel, or when
        // an end stop is reached. This limits recalculations while dragging.
        if (Math.Abs(val - oldValue) > 0.025 || (val != oldValue && (val == 0f || val == 1f)))
        {
            OnValueChange?.Invoke(val);
            oldValue = val;
        }
    }
}
