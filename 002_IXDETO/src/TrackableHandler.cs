using System;
using UnityEngine;
using Vuforia;

/// <summary>
/// Added by VuforiaWrapper to each image target copy. Hears the target's trackable events and
/// reports whether the target is found; tells its listeners when it is destroyed.
/// </summary>
public class TrackableHandler : MonoBehaviour, ITrackableEventHandler, IOnDestroyAction
{
    public Action<bool> OnTrackingChanged = found => { };

    public event Action OnDestroyAction;

    public bool Found { get; private set; }

    void Awake()
    {
        var trackable = GetComponent<TrackableBehaviour>();
        if (trackable != null)
        {
            trackable.RegisterTrackableEventHandler(this);
        }
    }

    /// <summary>
    /// Detected and tracked both count as found; only a change is reported.
    /// </summary>
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        bool found = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
        if (found == Found)
        {
            return;
        }
        Found = found;
        OnTrackingChanged(found);
    }

    void OnDestroy()
    {
        OnDestroyAction?.Invoke();
    }
}
