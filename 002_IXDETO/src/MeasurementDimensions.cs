/*
 * Shows an object's dimensions one stage at a time. NextStage places the object at fp, or at sp
 * for an inverted stage, turns it to that stage's Euler angles and tweens it in from 10 units
 * along its up axis; when the tween ends iTween calls DrawDimensionLines, which spawns extension
 * sticks, a two-headed arrow and a size label, animates them out, advances currentStage and runs
 * the caller's callback. Spawned pieces collect in generatedObjects for ClearLines, and
 * ReturnObject restores the parent and local pose captured in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class MeasurementDimensions : MonoBehaviour
{
	public Transform fp;
	public GameObject objectToMove;
	/// <summary>
	/// Per-stage tween durations; Awake demands the same length as newRotEuler, and NextStage does
	/// nothing once currentStage reaches this length.
	/// </summary>
	public float[] time;
	public Vector3[] newRotEuler;
	public Transform[] sp;
	public bool[] invertDir;
	/// <summary>
	/// Arrow distance from the measured span; sticks reach additionalOffset further, so 0.5 and
	/// 0.05 put stick ends 0.55 out.
	/// </summary>
	public float offsetOfDimLines = 0.5f;
	public float additionalOffset = 0.05f;
	public float minDist = 0.3f;
	/// <summary>
	/// Label per stage; IsComplete compares currentStage with this length, not with time's.
	/// </summary>
	public float[] sizes;

	public ArrowSetPosition stick;

	public ArrowSetPosition arrow2side;

	public ArrowSetPosition arrow2sideInv;

	public TextMesh textMesh;
	public bool NeedToDrawDimensionLines = true;

	/// <summary>
	/// Captured in Awake, before any stage reparents the object, for ReturnObject.
	/// </summary>
	private Vector3 pos;
	private Quaternion rot;
	private Transform par;

	public int currentStage;
	public List<GameObject> generatedObjects;

	private bool updatePosition;
	private bool updateRotation;

	public bool ParallelDimensionLines = false;

	public bool ExecNextStage = false;

	void Awake ()
	{
		currentStage = 0;
		if (time.Length != newRotEuler.Length)
			throw new ArgumentException ("check sizes of the arrays");
		pos = objectToMove.transform.localPosition;
		rot = objectToMove.transform.localRotation;
		par = objectToMove.transform.parent;
	}

	public bool IsComplete ()
	{
		// With 3 sizes this turns true after the third DrawDimensionLines raises currentStage to
		// 3.
		return currentStage >= sizes.Length;
	}

	public void ClearLines ()
	{
		foreach (var generatedObject in generatedObjects) {
			Destroy (generatedObject);
		}
		generatedObjects.Clear ();
	}

	public void ReturnObject ()
	{
		objectToMove.transform.parent = par;
		objectToMove.transform.localPosition = pos;
		objectToMove.transform.localRotation = rot;
	}

	private void FreezeTranslationRotation() {
		// Requires a parent, since transform.parent is dereferenced; the marker's two update flags
		// are saved, then switched off.
		var marker = transform.parent.GetComponent<MarkerObject>();
		if (marker != null) {
			updatePosition = marker.UpdatePosition;
			updateRotation = marker.UpdateOrientation;
			marker.UpdateOrientation = marker.UpdatePosition = false;
		}
	}

	private void UnFreezeTranslationRotation() {
		var marker = transform.parent.GetComponent<MarkerObject>();
		if (marker != null) {
			marker.UpdatePosition = updatePosition;
			marker.UpdateOrientation = updateRotation;
		}
	}

	public void NextStage (Action OnAnimationComplete)
	{
		FreezeTranslationRotation();
		// Delegate chaining appends, so the unfreeze runs after the caller's handler when
		// DrawDimensionLines invokes the callback.
		OnAnimationComplete += UnFreezeTranslationRotation;

		var currentTime = 0.0f;
        if (currentStage >= time.Length)
		    return;
		// Only stage 0 reparents the object under this transform; later stages keep that parent,
		// so fp and sp local positions are copied relative to it.
		if (currentStage == 0) {
			objectToMove.transform.parent = transform;
			// The null and length checks let invertDir be shorter than time; missing entries count
			// as false.
			if(invertDir != null && invertDir.Length > currentStage && invertDir[currentStage])
			{
				objectToMove.transform.localPosition = sp[currentStage].localPosition;
				objectToMove.transform.localRotation = Quaternion.Euler (newRotEuler [currentStage]);
				// MoveFrom snaps the object 10 world units along its new up axis and slides it
				// back over the stage's time, then sends DrawDimensionLines to this object with
				// the callback as argument.
				iTween.MoveFrom (objectToMove, iTween.Hash ("position", objectToMove.transform.position + objectToMove.transform.up * 10, "time", time [currentStage], 
				                                                   "islocal", false, "oncomplete", "DrawDimensionLines",
				                                                   "oncompletetarget", this.gameObject,
				                                                   "oncompleteparams", OnAnimationComplete));
				currentTime += time [currentStage];
			}
			else
			{
				objectToMove.transform.localPosition = fp.localPosition;
				objectToMove.transform.localRotation = Quaternion.Euler (newRotEuler [currentStage]);
				iTween.MoveFrom (objectToMove, iTween.Hash ("position", objectToMove.transform.position + objectToMove.transform.up * 10, "time", time [currentStage], 
				                                                   "islocal", false, "oncomplete", "DrawDimensionLines",
				                                                   "oncompletetarget", this.gameObject,
				                                                   "oncompleteparams", OnAnimationComplete));
				currentTime += time [currentStage];
			}
		} else {
			if(invertDir != null && invertDir.Length > currentStage && invertDir[currentStage])
			{
				objectToMove.transform.localPosition = sp[currentStage].localPosition;
				objectToMove.transform.localRotation = Quaternion.Euler (newRotEuler [currentStage]);
				iTween.MoveFrom (objectToMove, iTween.Hash ("position", objectToMove.transform.position + objectToMove.transform.up * 10, "time", time [currentStage], 
				                                                   "islocal", false, "oncomplete", "DrawDimensionLines",
				                                                   "oncompletetarget", this.gameObject,
				                                                   "oncompleteparams", OnAnimationComplete));
				currentTime += time [currentStage];
			}
			else
			{
				objectToMove.transform.localPosition = fp.localPosition;
				objectToMove.transform.localRotation = Quaternion.Euler (newRotEuler [currentStage]);
				iTween.MoveFrom (objectToMove, iTween.Hash ("position", objectToMove.transform.position + objectToMove.transform.up * 10, "time", time [currentStage], 
				                                                   "islocal", false, "oncomplete", "DrawDimensionLines",
				                                                   "oncompletetarget", this.gameObject,
				                                                   "oncompleteparams", OnAnimationComplete));
				currentTime += time [currentStage];
			}
		}
	}

	public void DrawDimensionLines (Action OnAnimationComplete)
	{
	    if (NeedToDrawDimensionLines)
	    {
	        // Lines are offset along the object's up axis, or with ParallelDimensionLines along up
	        // × forward, which is its right axis.
	        var lineDirection = ParallelDimensionLines ? Vector3.Cross(objectToMove.transform.up, objectToMove.transform.forward) : objectToMove.transform.up;

	        var xOffset = lineDirection*(offsetOfDimLines + additionalOffset);
	        var stickLeft = Instantiate(stick);
	        var stickRight = Instantiate(stick);

	        generatedObjects.Add(stickLeft.gameObject);
	        generatedObjects.Add(stickRight.gameObject);

	        stickLeft.transform.parent = transform;
	        stickRight.transform.parent = transform;

	        stickLeft.SetNewPosition(fp.position, fp.position + xOffset);
	        stickRight.SetNewPosition(sp[currentStage].position, sp[currentStage].position + xOffset);

	        iTween.MoveFrom(stickLeft.EndPos.gameObject,
	            iTween.Hash("position", stickLeft.StartPos.localPosition, "time", time[currentStage], "islocal", true));
	        iTween.MoveFrom(stickRight.EndPos.gameObject,
	            iTween.Hash("position", stickRight.StartPos.localPosition, "time", time[currentStage], "islocal", true));

	        var linesOffset = lineDirection*offsetOfDimLines;
	        var dist = Vector3.Distance(fp.position, sp[currentStage].position);
	        // Spans under minDist use the inverted arrow; with minDist 0.3 a 0.2-unit span picks
	        // arrow2sideInv.
	        var arrow2sideObj = Instantiate(dist < minDist ? arrow2sideInv : arrow2side);
	        arrow2sideObj.transform.parent = transform;
	        generatedObjects.Add(arrow2sideObj.gameObject);
			arrow2sideObj.SetNewPosition(fp.position + linesOffset, sp[currentStage].position + linesOffset);
	        // Parenting the label to the arrow first lets this arrow-local midpoint be set as its
	        // local position; reparenting to this transform then keeps its world position.
	        var textPos = (arrow2sideObj.EndPos.transform.localPosition + arrow2sideObj.StartPos.transform.localPosition)/2.0f;
			var sizeLabel = Instantiate(textMesh);
			generatedObjects.Add(sizeLabel.gameObject);
			sizeLabel.gameObject.transform.parent = arrow2sideObj.transform;
			sizeLabel.text = sizes[currentStage].ToString();
			sizeLabel.gameObject.transform.localPosition = textPos;
			sizeLabel.gameObject.transform.parent = transform;

			iTween.MoveFrom(arrow2sideObj.StartPos.gameObject,
	            iTween.Hash("position", textPos, "time", time[currentStage], "islocal", true));
	        iTween.MoveFrom(arrow2sideObj.EndPos.gameObject,
	            iTween.Hash("position", textPos, "time", time[currentStage], "islocal", true));
	    }

		// Advancing here ties the stage count to finished tweens, so a stage whose tween never
		// completes is not counted.
		currentStage++;
		OnAnimationComplete ();
	}

	void Update ()
	{
		// Setting ExecNextStage runs one stage with an empty handler, then clears the flag.
		if (ExecNextStage) {
			NextStage (() => {
			});
			ExecNextStage = false;
		}
	}
}
