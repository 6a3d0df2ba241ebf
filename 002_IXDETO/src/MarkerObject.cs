/*
 * Moves a GameObject according to the tracking events for its marker number. Start records the
 * initial transform and subscribes the detection, position, rotation and reset handlers; OnDestroy
 * removes them. Position and rotation events overwrite the transform directly. When detection is
 * lost, a late-update handler places the object 10000 units behind the main camera every frame
 * until detection returns.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

/// <summary>
/// Script for marker object, position or show/hide object based on Marker detection
/// </summary>
public class MarkerObject : MonoBehaviour
{
    /// <summary>
    /// Read in both Start and OnDestroy. Changing it in between would unsubscribe from a different
    /// marker's events than the ones subscribed.
    /// </summary>
    public int MarkerNum;
    public Vector3 StartPosition {
        get {
            return startPosition;
        }
    }
    public Quaternion StartRotation {
        get {
            return startRotation;
        }
    }
    
	/// <summary>
	/// Called by OnReset. It moves the object to the world origin, not to the recorded start pose.
	/// </summary>
	public void ResetPosition ()
	{
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
	}
    [Tooltip("Hide/show object on MPosistion lost/found (using SetActive(false))")]
    private bool HideObject = true;
    public bool UpdatePosition = true;
    public bool UpdateOrientation = true;
    private bool hideObject;


    private Vector3 startPosition;
    private Quaternion startRotation;
    private Action locateBehindCamera;

    void Start ()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
	    MarkerObjectsBehaviour.TrackableEvents trackable =  MarkerObjectsBehaviour.Event(MarkerNum);
        locateBehindCamera= () =>
        {
            transform.position = Camera.main.transform.position - Camera.main.transform.forward * 10000;
        };
        trackable.OnDetectedChanged += DetectedChanged;
        trackable.OnPositionChanged += PositionChanged;
        trackable.OnRotationChanged += RotationChanged;
        trackable.OnReset += ResetPosition;
    }

    void OnDestroy()
    {
        MarkerObjectsBehaviour.TrackableEvents trackable = MarkerObjectsBehaviour.Event(MarkerNum);
        trackable.OnDetectedChanged -= DetectedChanged;
        trackable.OnPositionChanged -= PositionChanged;
        trackable.OnRotationChanged -= RotationChanged;
        trackable.OnReset -= ResetPosition;
        if (!oldState)
            CallbackDelegates.instance.LateUpgateEvent -= locateBehindCamera;
    }

    private bool activateDragAndDrop = true;
    
    /// <summary>
    /// Starts true, so the first false adds the behind-camera handler. OnDestroy removes that
    /// handler only while oldState is false, which is exactly when it is subscribed.
    /// </summary>
    private bool oldState = true;
    private void DetectedChanged(bool state)
    {
        // Repeated identical states are ignored, so the handler is added at most once for each
        // loss.
        if(oldState == state)
            return;
        if(!state)
            CallbackDelegates.instance.LateUpgateEvent += locateBehindCamera;
        else 
            CallbackDelegates.instance.LateUpgateEvent -= locateBehindCamera;
        oldState = state;
    }

    private void PositionChanged( Vector3 state )
    {
        transform.position = state;
    }
    private void RotationChanged( Quaternion state )
    {
        transform.rotation = state;
    }
}
