/*
 * Polls CamManager.ARInitialized once a second, starting two seconds after Awake, and raises
 * OnCheckTick on every poll and OnAvailabilityChange only when the value differs from the previous
 * poll.
 */
using IXDETO.ThreeGenUI;

using System;

using UnityEngine;

public class CameraAvailableChecker : MonoBehaviour
{
    [Serializable]
    public class CameraAvalabilityEvent : UnityEngine.Events.UnityEvent<bool> { }

    public CameraAvalabilityEvent OnAvailabilityChange;

    public CameraAvalabilityEvent OnCheckTick;

    /// <summary>
    /// Starts null, so the first poll always counts as a change.
    /// </summary>
    private bool? oldState;

    private void Check()
    {
        if (oldState != CamManager.ARInitialized)
        {
            oldState = CamManager.ARInitialized;
            OnAvailabilityChange.Invoke(oldState.Value);
        }

        OnCheckTick.Invoke(CamManager.ARInitialized);

        return;
    }

    private void Awake()
    {
        InvokeRepeating("Check", 2.0f, 1.0f);
    }
}
