/*
 * Connects a Unity camera to the native marker tracker. Init releases the native side, builds a
 * projection matrix from calibration bytes, calls StartThread and selects Aruco detection. It then
 * loads the marker assets, opens a webcam and creates one tracking strategy per Aruco marker. A
 * coroutine hands each new webcam frame to the native side after rendering. Each strategy polls
 * its marker's pose every late update and raises detection, position and rotation events through
 * smoothing filters. Release raises OnRelease so the strategies detach, then releases the native
 * side and clears the static initComplete flag so Init can run again.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(RenderVideoBackground))]
public class EVAugmentReality : MonoSingleton<EVAugmentReality>
{
    private static MarkersConfig markersConfig;

    /// <summary>
    /// Starts with an empty handler, so it can be raised without a null check. Each
    /// EVTrackableStrategy adds a handler here that removes its late update subscription.
    /// </summary>
    public static event Action OnRelease = () => { };

    public enum MarkerDetectorType {
        Natural = 0,
        Aruco = 1,

    }
    /// <summary>
    /// The initializer does not reach the native side. Init assigns through MarkerDetector so that
    /// SetMarkerType actually runs.
    /// </summary>
    private static MarkerDetectorType currentMarkerDetector = MarkerDetectorType.Aruco;
    public static MarkerDetectorType MarkerDetector {
        get {
            return currentMarkerDetector;
        }
        // Stores the value and forwards it as 1 for Aruco or 0 for Natural. Any other value cast
        // to the enum is stored but not forwarded.
        set {
            currentMarkerDetector = value;
            switch (currentMarkerDetector) {
                case MarkerDetectorType.Aruco:
                    EVARWrapperNative.SetMarkerType (1);
                    break;
                case MarkerDetectorType.Natural:
                    EVARWrapperNative.SetMarkerType (0);
                    break;
                default :
                    break;
            }
        }
    }

    public static MarkersConfig MarkerConfig {
        get {
            // Loaded on first access from the MarkerConfigContainer resource and cached in the
            // static field. If Resources.Load returns null, GetComponent throws here.
            if (markersConfig == null)
                markersConfig = Resources.Load<GameObject> ("MarkerConfigContainer").GetComponent<MarkersConfig> ();
            return markersConfig;
        }
    }

    /// <summary>
    /// Turns native polling for one marker index into change events. Each late update it reads
    /// detection, position and rotation, and a value that differs from the previous read passes
    /// through a stabilizer before the public event fires.
    /// </summary>
    public class EVTrackableStrategy : MarkerObjectsBehaviour.ITrackableStrategy
    {
        /// <summary>
        /// All four events start with empty handlers, so raising them needs no null check.
        /// </summary>
        public event Action<bool> OnDetectedChanged = b => { };
        public event Action<Vector3> OnPositionChanged = vector3 => { };
        public event Action<Quaternion> OnRotationChanged = quaternion => { };
        public event Action OnReset = () => { };

        private readonly RaiseEventOnSourceChanged<bool> DetectedChanged;
        private readonly RaiseEventOnSourceChanged<Vector3> PositionChanged;
        private readonly RaiseEventOnSourceChanged<Quaternion> RotationChanged;

        /// <summary>
        /// Each RaiseEventOnSourceChanged reads its source once on construction. The native values
        /// at that moment therefore become the baseline and raise no event.
        /// </summary>
        public EVTrackableStrategy(int MarkerNum)
        {
            DetectedChanged =
                new RaiseEventOnSourceChanged<bool>(() => {
                    return EVARWrapperNative.IsBoardDetected(MarkerNum);
                });
            PositionChanged =
                new RaiseEventOnSourceChanged<Vector3>(
                    () => new Vector3(
                        (float)EVARWrapperNative.GetXPos(MarkerNum),
                        (float)EVARWrapperNative.GetYPos(MarkerNum),
                        (float)EVARWrapperNative.GetZPos(MarkerNum)));
            RotationChanged =
                new RaiseEventOnSourceChanged<Quaternion>(
                    () => new Quaternion(
                        (float)EVARWrapperNative.GetXRot(MarkerNum),
                        (float)EVARWrapperNative.GetYRot(MarkerNum),
                        (float)EVARWrapperNative.GetZRot(MarkerNum),
                        (float)EVARWrapperNative.GetWRot(MarkerNum)));

            // Position uses alpha scale 0.3 with distance scale 2.0. Rotation uses 0.97 with 0.15
            // per degree. Detection waits up to 0.2 s before confirming a loss.
            var stabilPos = new StabilizationVector3 (0.3f, 2.0f);
            var stabilRot = new StabilizationQuaternion (0.97f, 0.15f);
            var detectedStabilizer = new StabilizationDetected (0.2f);

            detectedStabilizer.Emit += a => OnDetectedChanged (a);
            DetectedChanged.Event += detectedStabilizer.Changed;

            // Listeners receive the smoothed estimate, not the raw native value.
            PositionChanged.Event += a => {
                stabilPos.AddFrame (a);
                OnPositionChanged (stabilPos.Stabilized);
            };
            RotationChanged.Event += a => {
                stabilRot.AddFrame (a);
                OnRotationChanged (stabilRot.Stabilized);
            };

            // Polling is tied to a late update event for as long as the native session lasts. The
            // OnRelease handler added next removes it when Release runs.
            CallbackDelegates.instance.LateUpgateEvent += Update;
            EVAugmentReality.OnRelease += () => {
                CallbackDelegates.instance.LateUpgateEvent -= Update;
            };
        }

        /// <summary>
        /// Each CheckUpdate raises its event only when the polled value changed since the previous
        /// call.
        /// </summary>
        void Update()
        {
            DetectedChanged.CheckUpdate();
            PositionChanged.CheckUpdate();
            RotationChanged.CheckUpdate();
        }
    }

    /// <summary>
    /// Indexed by Aruco marker number. Init clears and refills it; Release leaves it as it is.
    /// </summary>
    static readonly List<MarkerObjectsBehaviour.ITrackableStrategy> Strategies = new List<MarkerObjectsBehaviour.ITrackableStrategy> ();

    /// <summary>
    /// An index at or past the list size returns a new NoARStrategy instead of throwing. This
    /// covers calls made before Init and markers beyond the configured Aruco count.
    /// </summary>
    public static MarkerObjectsBehaviour.ITrackableStrategy GetStrategy (int markerNum)
    {
        if (Strategies.Count <= markerNum)
            return new MarkerObjectsBehaviour.NoARStrategy ();
        else
            return Strategies [markerNum];
    }

    /// <summary>
    /// Static, so it is shared by every instance. Init sets it and Release clears it.
    /// </summary>
    static bool initComplete = false;
    private bool isCameraReadable;
    private RenderVideoBackground renderVideoBackground;

    /// <summary>
    /// True only after Init has finished and while the webcam flag and playing state both hold.
    /// </summary>
    public bool Initialized {
        get {
            return IsCameraReadable && initComplete;
        }
    }

    #region MonoBehaviourLoops

    /// <summary>
    /// Returns early on repeat calls. The native Release runs first to drop any earlier session.
    /// The marker type is set before the markers are added. Strategies are created for indices 0 to
    /// n-1 of the Aruco list, and the same index is used for their native pose queries.
    /// </summary>
    protected override void Init ()
    {
        if(initComplete)
            return;
        EVARWrapperNative.Release ();
        SetCameraMatix (MarkerConfig.CameraCalibration);
        EVARWrapperNative.StartThread ();
        MarkerDetector = MarkerDetectorType.Aruco;
        AddArucoMarkers (MarkerConfig.ArucoMarkers);
        AddNaturalMarkers (MarkerConfig.NaturalMarkers);
        ResetCam ();
        Strategies.Clear ();
        for (int i = 0; i < MarkerConfig.ArucoMarkers.Length; i++) {
            Strategies.Add (new EVTrackableStrategy (i));
        }
        initComplete = true;
    }

    /// <summary>
    /// Restarts the coroutine by its string name. OnDisable can then stop it with
    /// StopCoroutine(string), which only stops coroutines started by name.
    /// </summary>
    void OnEnable ()
    {
        if (VideoBackgroundTexture != null)
            VideoBackgroundTexture.Play ();
        StartCoroutine ("CallPluginAtEndOfFrames");
    }

    void OnDisable ()
    {
        if (VideoBackgroundTexture != null)
            VideoBackgroundTexture.Stop ();
        StopCoroutine ("CallPluginAtEndOfFrames");
    }

    #endregion

    #region Plugin Loading and Init

    void AddNaturalMarkers (Texture2D[] naturalMarkers)
    {
        
        foreach (var naturalMarker in naturalMarkers)
            AddNaturalMarker (naturalMarker);
    }

     /// <summary>
     /// Pins each asset's byte array so the pointer handed to the native call stays fixed, then
     /// frees the handle right after that call.
     /// </summary>
     static void AddArucoMarkers (IEnumerable<TextAsset> arucoMarkers)
    {
        foreach (var _asset in arucoMarkers) {
            GCHandle pinnedArray = GCHandle.Alloc (_asset.bytes, GCHandleType.Pinned);
            EVARWrapperNative.AddArucoMarker (pinnedArray.AddrOfPinnedObject (), _asset.bytes.Length);
            pinnedArray.Free ();
        }
    }

    /// <summary>
    /// Needs a Camera component on this GameObject for the clip planes. The resulting matrix is
    /// stored on RenderVideoBackground.
    /// </summary>
    void SetCameraMatix (TextAsset CameraCalibration)
    {
        GCHandle pinnedArray = GCHandle.Alloc (CameraCalibration.bytes, GCHandleType.Pinned);

        EVARWrapperNative.CreateProjectionMatrix (pinnedArray.AddrOfPinnedObject (),
                                                  CameraCalibration.bytes.Length, Screen.width, Screen.height,
                                                  GetComponent<Camera> ().nearClipPlane, GetComponent<Camera> ().farClipPlane, true);
        pinnedArray.Free ();

        // Element c lands at row c % 4, column c / 4, because the inner loop runs over rows. For
        // example, c = 6 fills [2, 1].
        Matrix4x4 camMatrix = new Matrix4x4 ();
        int c = 0;
        for (int j = 0; j < 4; j++) {
            for (int i = 0; i < 4; i++) {
                camMatrix [i, j] = (float)EVARWrapperNative.GetProjectionMatrix (c++);                
            }
        }
        // Two entries of the native matrix are changed before use: [0, 2] is negated, and [1, 1]
        // is scaled by 1.3125, so 1.6 becomes 2.1.
        camMatrix [0, 2] = -camMatrix [0, 2];
        camMatrix [1, 1] *= 1.31250f;
        GetComponent<RenderVideoBackground>().CamMatrix4X4 = camMatrix;
    }  

    /// <summary>
    /// Calls tex.Apply, then copies the pixels into a new managed array that is pinned only for the
    /// native call.
    /// </summary>
    static void AddNaturalMarker(Texture2D tex)
    {
        tex.Apply ();
        Color32[] pixel32 = tex.GetPixels32 ();
        GCHandle pinnedArray = GCHandle.Alloc (pixel32, GCHandleType.Pinned);
        EVARWrapperNative.AddNaturalMarker (tex.width, tex.height, pinnedArray.AddrOfPinnedObject ());
        pinnedArray.Free();
    }

    #endregion

    #region Texture Camera Handling

    public WebCamTexture VideoBackgroundTexture { get; private set; }

    /// <summary>
    /// A null target is ignored. Each call copies the current frame into a fresh Color32 array and
    /// pins it only while UpdateTexture runs.
    /// </summary>
    private static void UpdateTextureInPlugin (WebCamTexture target)
    {
        if (target == null)
            return;

        Color32[] colorarray = target.GetPixels32 ();
        GCHandle pinnedArray = GCHandle.Alloc (colorarray, GCHandleType.Pinned);
        IntPtr colorP = pinnedArray.AddrOfPinnedObject ();
        EVARWrapperNative.UpdateTexture (target.width, target.height, colorP);
        pinnedArray.Free ();
    }
    
    /// <summary>
    /// Combines the flag set by ResetCam with the live playing state. A webcam that has stopped
    /// reads as false without clearing the flag.
    /// </summary>
    public bool IsCameraReadable {
        get { return isCameraReadable && VideoBackgroundTexture.isPlaying; }
        private set {
            isCameraReadable = value;
        }
    }

    /// <summary>
    /// An empty camName opens the default device; otherwise the named one. The returned resolution
    /// comes from the new texture before Play, with requestedFPS truncated, so 120.0 becomes 120.
    /// With no devices it returns before touching the current texture. If Play throws, the old
    /// texture is already stopped and replaced, and the flag stays false.
    /// </summary>
    public Resolution ResetCam (string camName = "", int width = 960, int height = 540, int rate = 120)
    {
        IsCameraReadable = false;
        var target = camName == string.Empty ?
                new WebCamTexture (width, height, rate) :
                new WebCamTexture (camName, width, height, rate);
        var res = new Resolution () {
                height = target.height,
                width = target.width,
                refreshRate = (int)(target.requestedFPS)
            };
        if (WebCamTexture.devices.Length == 0) {
            IsCameraReadable = false;
            return res;
        }
        if (VideoBackgroundTexture != null)
            VideoBackgroundTexture.Stop ();
        VideoBackgroundTexture = target;
        try {
            VideoBackgroundTexture.Play ();
        } catch (Exception) {
            IsCameraReadable = false;
            return res;
        }
        IsCameraReadable = VideoBackgroundTexture.isPlaying;
        // The renderer is pointed at the new texture, with horizontal flipping, only when Play did
        // not throw.
        VideoBackgroundRenderer.TargetTexture = target;
        VideoBackgroundRenderer.FlipHorizongtal = true;
        Debug.Log (String.Format ("ResetCam {0}:{1}x{2}; request: {3}x{4}", camName, VideoBackgroundTexture.width, VideoBackgroundTexture.height, width, height));
        return res;
    }

    /// <summary>
    /// Uses the existing RenderVideoBackground component, or adds one if none is found.
    /// </summary>
    public RenderVideoBackground VideoBackgroundRenderer
    {
        get
        {
            if (renderVideoBackground == null)
                renderVideoBackground = GetComponent <RenderVideoBackground>();
            if (renderVideoBackground == null)
                renderVideoBackground = gameObject.AddComponent <RenderVideoBackground>();
            return renderVideoBackground;
        }
    }

    /// <summary>
    /// Loops for as long as the coroutine runs. didUpdateThisFrame keeps an unchanged webcam frame
    /// from being sent twice.
    /// </summary>
    IEnumerator CallPluginAtEndOfFrames ()
    {
        while (true) {
            // Wait until all frame rendering is done
            yield return new WaitForEndOfFrame ();
            // Update Texture via camera stream
            if (IsCameraReadable && VideoBackgroundTexture.didUpdateThisFrame) {
                UpdateTextureInPlugin (VideoBackgroundTexture);
            }
        }
    }

    /// <summary>
    /// Restarts the current webcam texture after a scene load.
    /// </summary>
    void OnLevelWasLoaded ()
    {
        if (VideoBackgroundTexture != null)
            VideoBackgroundTexture.Play ();
    }

    #endregion

    protected override void ReleaseResources()
    {
        Release ();
    }

    /// <summary>
    /// OnRelease runs first so every strategy leaves the late update event before the native side
    /// is released.
    /// </summary>
    public void Release ()
    {
        OnRelease ();
        EVARWrapperNative.Release ();
        Debug.Log ("Release AR");
        initComplete = false;
    }

    /// <summary>
    /// Smooths positions with a blend that adapts to distance. alpha = alphaScale / ln 2 * ln(1 +
    /// e^(-distanceScale * d)), where d is the distance from the current estimate, and Lerp(t,
    /// Stabilized, alpha) keeps a fraction alpha of the old estimate. At d = 0, alpha equals the
    /// given 0.3. With distance scale 2, at d = 1 it drops to about 0.055. Small jitter is damped,
    /// while large jumps are followed almost at once.
    /// </summary>
    public class StabilizationVector3
    {
        readonly float alphaScale;
        readonly float distanceScale;
        public Vector3 Stabilized { get; private set; }

        public StabilizationVector3 (float alphaScale, float distanceScale = 1.0f)
        {
            this.alphaScale = alphaScale / Mathf.Log (2.0f);
            this.distanceScale = distanceScale;
            Stabilized = Vector3.zero;
            lastFrameCount = -1;
        }

        int lastFrameCount;

        public void AddFrame (Vector3 t)
        {
            // Only the first sample in a frame counts. The estimate starts at zero, so the first
            // real sample is far away and is taken almost as is.
            if (lastFrameCount == Time.frameCount)
                return;
            lastFrameCount = Time.frameCount;
            float alpha = alphaScale * Mathf.Log (1.0f + Mathf.Exp (-distanceScale * Vector3.Distance (t, Stabilized)));
            Stabilized = Vector3.Lerp (t, Stabilized, alpha);
        }
    }

    /// <summary>
    /// Same adaptive blend as StabilizationVector3, with d measured as the angle in degrees. With
    /// 0.97 and 0.15, a 0° change keeps 97% of the old rotation and a 10° change keeps about 28%.
    /// </summary>
    public class StabilizationQuaternion
    {
        readonly float alphaScale;
        readonly float distanceScale;
        public Quaternion Stabilized { get; private set; }

        public StabilizationQuaternion (float alphaScale, float distanceScale = 1.0f)
        {
            this.alphaScale = alphaScale / Mathf.Log (2.0f);
            this.distanceScale = distanceScale;
            Stabilized = Quaternion.identity;
            lastFrameCount = -1;
        }

        int lastFrameCount;

        public void AddFrame (Quaternion t)
        {
            if (lastFrameCount == Time.frameCount)
                return;
            lastFrameCount = Time.frameCount;
            float alpha = alphaScale * Mathf.Log (1.0f + Mathf.Exp (-distanceScale * Quaternion.Angle (t, Stabilized)));
            Stabilized = Quaternion.Lerp (t, Stabilized, alpha);
        }
    }

    /// <summary>
    /// Polls a source function and raises Event only when the new value is not equal, under
    /// EqualityComparer&lt;T&gt;.Default, to the previous one. For Vector3 and Quaternion that
    /// means exact component equality. Event has no default handler, so a change with no subscriber
    /// throws.
    /// </summary>
    public class RaiseEventOnSourceChanged<T>
    {
        public event Action<T> Event;
        T lastValue;
        readonly Func<T> sourceFunc;

        public RaiseEventOnSourceChanged (Func<T> source)
        {
            sourceFunc = source;
            lastValue = sourceFunc ();
        }

        public void CheckUpdate ()
        {
            var ret = sourceFunc ();
            if (EqualityComparer<T>.Default.Equals (ret, lastValue))
                return;
            lastValue = ret;
            Event (ret);
        }
        /// <summary>
        /// Sends the new value to the given callback instead of Event, and logs the method of
        /// Event's first handler. Event needs a subscriber or this call throws.
        /// </summary>
        public void CheckUpdate(Action<T> callback )
        {
            var ret = sourceFunc ();
            if (EqualityComparer<T>.Default.Equals (ret, lastValue))
                return;
            lastValue = ret;
            Debug.Log (Event.GetInvocationList () [0].GetInvocationList () [0].Method);
            callback (ret);
        }
    }

    /// <summary>
    /// Reports detection at once but delays a loss. A true-to-false change starts a coroutine that
    /// waits up to timeToSkip real seconds, checking at fixed-update steps, and then emits the
    /// current state. If detection comes back inside the window, Changed emits true immediately and
    /// the coroutine later emits true again.
    /// </summary>
    public class StabilizationDetected
    {
        /// <summary>
        /// A singleton MonoBehaviour that hosts the wait coroutine, since this class cannot start
        /// coroutines itself.
        /// </summary>
        private class SingletonCoroutineContainer : MonoSingleton<SingletonCoroutineContainer>
        {
        }

        public event Action<bool> Emit;
        private bool state;
        private readonly float timeToSkip;

        public StabilizationDetected(float TimeToSkip)
        {
            timeToSkip = TimeToSkip;
        }

        /// <summary>
        /// A false that arrives while state is already false starts no coroutine and emits nothing.
        /// </summary>
        public void Changed(bool t)
        {
            if (!t && state)
            {
                state = t;
                SingletonCoroutineContainer.instance.
                    StartCoroutine(WaitUntilTimeOrChanged(timeToSkip));
            }
            state = t;
            if (t)
                Emit(t);
        }

        IEnumerator WaitUntilTimeOrChanged(float time)
        {
            var endTime = Time.realtimeSinceStartup + time;
            while (!state && Time.realtimeSinceStartup < endTime)
            {
                yield return new WaitForFixedUpdate();
            }
            Emit(state);
        }
    }

}
