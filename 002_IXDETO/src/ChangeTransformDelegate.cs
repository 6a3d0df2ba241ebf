/*
 * Polls local rotation each frame and, when it differs from the last seen value, calls
 * onLocalRotationChange with the Start rotation and the new one.
 */
using System;
using UnityEngine;

public class ChangeTransformDelegate : MonoBehaviour
{
	private Quaternion initLocalRotation;
	private Quaternion oldLocalRotation;

	/// <summary>
	/// Starts as an empty delegate so Update can call it without a null check.
	/// </summary>
	public Action<Quaternion, Quaternion> onLocalRotationChange = delegate(Quaternion init, Quaternion current) { };

	// Use this for initialization
	void Start ()
	{
		initLocalRotation = transform.localRotation;
		oldLocalRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.localRotation != oldLocalRotation)
		{
			onLocalRotationChange(initLocalRotation, transform.localRotation);
			oldLocalRotation = transform.localRotation;
		}
	}

}
