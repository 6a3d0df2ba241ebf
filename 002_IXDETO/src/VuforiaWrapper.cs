/*
 * Turns Vuforia image-target prefabs into tracking strategies for MarkerObjectsBehaviour. On
 * enable each prefab in VuforiaImageTargets is instantiated, kept across scene loads, given a
 * TrackableHandler and wrapped in a strategy added to a static list whose index is the marker
 * number. On disable the copies are destroyed and the list is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class VuforiaWrapper:MonoBehaviour
{
    public List<GameObject >VuforiaImageTargets=new List<GameObject>();
    public class VuforiaTrackableStrategy: MarkerObjectsBehaviour.ITrackableStrategy
    {
        private readonly TrackableHandler handler;

        /// <summary>
        /// Forwards the handler's tracking changes, then sends the current Found state once.
        /// Position and rotation are pushed on each late update while the target is found, until
        /// the handler's destroy action unsubscribes.
        /// </summary>
        public VuforiaTrackableStrategy(TrackableHandler handler)
        {
            handler.OnTrackingChanged+=delegate(bool a)
            {
                OnDetectedChanged(a);
            };
            this.handler = handler;
            MonoSingleton<CallbackDelegates>.instance.LateUpgateEvent += Update;
            handler.OnDestroyAction+=delegate
            {
                MonoSingleton<CallbackDelegates>.instance.LateUpgateEvent -= Update;
            };
            handler.OnTrackingChanged(handler.Found);
        }

        public event System.Action<bool> OnDetectedChanged = delegate {  };
        public event System.Action<Vector3> OnPositionChanged = delegate {  };
        public event System.Action<Quaternion> OnRotationChanged = delegate {  };
        public event System.Action OnReset = delegate {  };

        void Update()
        {
            if(!handler.Found)
                return;
            var transform=handler.transform;

            OnPositionChanged(transform.position);
            OnRotationChanged(transform.rotation);
        }
    }

    readonly List<GameObject> Instantiated=new List<GameObject>();
    readonly static List<MarkerObjectsBehaviour.ITrackableStrategy> strategies = new List<MarkerObjectsBehaviour.ITrackableStrategy>();
    
    //markerNum - the first or the second marker 0=1-st; 1=2-d
    public static MarkerObjectsBehaviour.ITrackableStrategy GetStrategy(int markerNum)
    {
        // Numbers past the list end get a fresh NoARStrategy: with two targets, GetStrategy(2)
        // reports detected instead of throwing.
        return (strategies.Count <= markerNum) ? new MarkerObjectsBehaviour.NoARStrategy():strategies[markerNum];
    }
    private void OnEnable()
    {
        foreach (var vuforiaImageTarget in VuforiaImageTargets)
        {
            var go=Instantiate(vuforiaImageTarget);
            Instantiated.Add(go);
            DontDestroyOnLoad(go);
            var trackableHandler=go.AddComponent<TrackableHandler>();

            strategies.Add(new VuforiaTrackableStrategy(trackableHandler));
        }
    }

    private void OnDisable()
    {
        foreach (var o in Instantiated)
        {
            Destroy(o);
        }
        strategies.Clear();
    }
}
