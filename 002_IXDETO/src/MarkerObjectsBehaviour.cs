/*
 * Keeps one cached TrackableEvents hub per marker number, whose detected, position, rotation and
 * reset events keep their subscribers while the underlying tracking source changes. The source
 * follows CamManager's current AR system and is chosen again on AR system changes and level loads.
 * Swapping moves the hub's fixed forwarding delegates from the old strategy to the new one, so
 * callers subscribe once through Event(n).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data abstraction to start camera tracking
/// </summary>
public class MarkerObjectsBehaviour
{
    #region interface

    public interface ITrackableStrategy
    {
        event Action<bool> OnDetectedChanged;
        event Action<Vector3> OnPositionChanged;
        event Action<Quaternion> OnRotationChanged;
        event Action OnReset;
    }

    #endregion

    #region NoAr

    /// <summary>
    /// Stores no handlers: adding a detection handler calls it with true at once and removing it
    /// calls it with false, so a hub switching to or from this strategy sees detected turn true or
    /// false. Position and rotation never fire.
    /// </summary>
    public class NoARStrategy : ITrackableStrategy
    {
        public event Action<bool> OnDetectedChanged
        {
            add { value.Invoke(true); }
            remove { value.Invoke(false); }
        }

        public event Action<Vector3> OnPositionChanged
        {
            add { }
            remove { }
        }

        public event Action<Quaternion> OnRotationChanged
        {
            add { }
            remove { }
        }

        public event Action OnReset
        {
            // Reset handlers are queued on the shared late-update single-call event; removing one
            // does nothing.
            add { MonoSingleton<CallbackDelegates>.instance.LateUpdateSingleCallEvent += value; }
            remove { }
        }
    }

    #endregion

    /// <summary>Unharmful source, triggers for each used trackable imitator </summary>
    public class TrackableEvents : ITrackableStrategy
    {
        private readonly int num;

        private bool detected;

        private ITrackableStrategy strategy;

        #region DLL watchers

        /// <summary>
        /// Built once in the constructor, so the same instances added to a strategy are the ones
        /// later removed. Each reads the backing delegate when invoked, so handlers added to the
        /// hub after a swap still get events, which subscribing the delegate value itself would
        /// miss.
        /// </summary>
        private readonly Action<bool> onDetectedChangedCaller;
        private readonly Action<Vector3> onPositionChangedCaller;
        private readonly Action<Quaternion> onRotationChangedCaller;
        private readonly Action onResetCaller;

        #endregion

        #region ITrackableStrategy

        /// <summary>
        /// Empty starting handlers let these be invoked with no null check.
        /// </summary>
        private Action<bool> onDetectedChanged = delegate { };
        private Action<Vector3> onPositionChanged = delegate { };
        private Action<Quaternion> onRotationChanged = delegate { };
        private Action onReset = delegate { };

        public event Action<bool> OnDetectedChanged
        {
            add { onDetectedChanged += value; }
            remove { onDetectedChanged -= value; }
        }

        public event Action<Vector3> OnPositionChanged
        {
            add { onPositionChanged += value; }
            remove { onPositionChanged -= value; }
        }

        public event Action<Quaternion> OnRotationChanged
        {
            add { onRotationChanged += value; }
            remove { onRotationChanged -= value; }
        }

        public event Action OnReset
        {
            add { onReset += value; }
            remove { onReset -= value; }
        }

        #endregion

        #region code

        public TrackableEvents(int markerNum)
        {
            num = markerNum;
            // Choose the source again when the AR system changes or a level loads; the hub keeps
            // its own subscribers through both.
            CamManager.OnARSystemChange += ResetStrategy;
            MonoSingleton<CallbackDelegates>.instance.LevelWasLoadedEvent += ResetStrategy;

            // Added before the first strategy is attached, so Detected picks up the immediate true
            // that NoARStrategy sends.
            onDetectedChanged += delegate (bool b) { detected = b; };
            onDetectedChangedCaller = delegate (bool b) { onDetectedChanged(b); };
            onPositionChangedCaller = delegate (Vector3 v) { onPositionChanged(v); };
            onRotationChangedCaller = delegate (Quaternion q) { onRotationChanged(q); };
            onResetCaller = delegate () { onReset(); };

            ResetStrategy();
        }
        public void ResetStrategy()
        {
            Strategy = TrackableStrategyMarkerObject(num);
        }
        public bool Detected
        {
            get
            {
                return detected;
            }
        }

        public ITrackableStrategy Strategy
        {
            set
            {
                // Detach before replacing so the old strategy stops feeding this hub; with
                // NoARStrategy this detach also sends false.
                if (strategy != null)
                {
                    strategy.OnDetectedChanged -= onDetectedChangedCaller;
                    strategy.OnRotationChanged -= onRotationChangedCaller;
                    strategy.OnPositionChanged -= onPositionChangedCaller;
                    strategy.OnReset -= onResetCaller;
                }

                strategy = value;

                if (strategy != null)
                {
                    strategy.OnDetectedChanged += onDetectedChangedCaller;
                    strategy.OnRotationChanged += onRotationChangedCaller;
                    strategy.OnPositionChanged += onPositionChangedCaller;
                    strategy.OnReset += onResetCaller;
                }
            }
        }
        #endregion

    } //end of TrackableEvents

    private static readonly Dictionary<int, TrackableEvents> events = new Dictionary<int, TrackableEvents>();

    /// <summary>
    /// Picks the source for the AR system active at call time; enum values not listed throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static ITrackableStrategy TrackableStrategyMarkerObject(int markerNum)
    {
        switch (CamManager.Instance.ARSystem)
        {
            case CamManager.ARSystemType.Torravo:
                return EVAugmentReality.GetStrategy(markerNum);
            case CamManager.ARSystemType.Vuforia:
                return VuforiaWrapper.GetStrategy(markerNum);
            case CamManager.ARSystemType.Off:
            case CamManager.ARSystemType.NotInit:
                return new NoARStrategy();
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public static TrackableEvents Event(int markerNum)
    {
        // Creates the hub on first request only; later calls with the same number return that
        // instance.
        if (!events.ContainsKey(markerNum))
        {
            events.Add(markerNum, new TrackableEvents(markerNum));
        }

        return events[markerNum];
    }
}// end of MarkerObjectsBehaviour
