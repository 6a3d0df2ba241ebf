/*
 * Dwell timer driven by the Check flag, which a caller sets every frame while IsRunning is true.
 * Check must stay true for just over one second without a break to fire onAlarm, and any false
 * frame resets that count. False frames also add up, and once they exceed the 2-second delay,
 * onCheckingMoreThenDelay fires once per Run.
 */
using System;
using UnityEngine;

public class MarkerDetectionZoneTimer : MonoBehaviour
{
    public Action onAlarm = () =>
        {
        };

    public Action onCheckingMoreThenDelay = () =>
        {
        };

    private bool isRunning;

    private float timeChecking;

    private float sureWaitTime;

    private float delay = 2f;

    private bool check;

    public bool Check
    {
        get { return check; }
        set { check = value; }
    }

    public bool IsRunning
    {
        get
        {
            return isRunning;
        }
    }

    private bool passDelay;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (IsRunning)
        {
            if (check)
            {
                sureWaitTime += Time.deltaTime;
                if (sureWaitTime > 1.0f)
                {
                    onAlarm();
                    // onAlarm may call Clear and stop the timer; these resets run after it either
                    // way.
                    timeChecking = 0;
                    sureWaitTime = 0;
                }
            }
            else
            {
                if (!passDelay)
                {
                    timeChecking += Time.deltaTime;
                    if (timeChecking > delay)
                    {
                        onCheckingMoreThenDelay();
                        passDelay = true;
                    }
                }
                sureWaitTime = 0;
            }
        }
    }

    public void Run()
    {
        // Resets the counters and the one-shot delay flag, so each run can fire
        // onCheckingMoreThenDelay again.
        Clear();
        isRunning = true;
    }

    public void Clear()
    {
        isRunning = false;
        timeChecking = 0;
        sureWaitTime = 0;
        check = false;
        passDelay = false;
    }
}
