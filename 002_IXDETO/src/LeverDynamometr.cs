/*
 * Drives a dynamometer attached to a second-class lever: arrow keys and mouse dragging move it in
 * its parent's local space, and ForceValue turns the dial arrow. Start subscribes to the key
 * handler on the GUI object. Up and Down shift the dynamometer vertically, while Left and Right
 * slide it along z only in Dynamo work state. The lever's arm angle limits bound every move, and
 * so does CheckIntervals, which keeps local z between the lever's chain clutch and its end clutch.
 * IsMoving changes are pushed through onMoved, which the lever subscribes to.
 */
using UnityEngine;
using System;

public class LeverDynamometr : MonoBehaviour 
{
	public SecondClassLever lever;
	public Transform arrow;

	/// <summary>
	/// These are open bounds for ForceValue: a value equal to or beyond them is ignored, and the
	/// arrow keeps its last angle.
	/// </summary>
	private float MIN = -10;
	private float MAX = 10;

	/// <summary>
	/// When true, OnMouseDrag does nothing. Start sets it, the lever's AddWeight clears it and the
	/// lever's Reset sets it again.
	/// </summary>
	public bool Fix;

	private float forceValue;
	public float ForceValue
	{
		get 
		{
			return forceValue;
		}

		set
		{
			// Each unit turns the arrow 18 degrees about z. For example, 2.5 gives 270 + 45 = 315
			// degrees, so the accepted range spans just under 180 degrees either side of 270.
			if (value < MAX && value > MIN) {
				forceValue = value;
				arrow.transform.localRotation = Quaternion.Euler (0, 0, 270 + (18 * forceValue));
			}
		}
	}

	private bool isMoving;
	public bool IsMoving
	{
		get 
		{
			return isMoving;
		}

		set
		{
			// Setting always raises onMoved, even when the value does not change.
			isMoving = value;
			onMoved (isMoving);
		}
	}

	/// <summary>
	/// It starts as an empty delegate, so it can be invoked without a null check.
	/// </summary>
	public Action<bool> onMoved = delegate(bool isMove) {
	};

	void Start () {
		Fix = true;
		// This requires a scene object named GUI that carries a KeyHandler. Arrow key presses are
		// routed to the move methods below.
		KeyHandler handler = GameObject.Find ("GUI").GetComponent<KeyHandler>();
		handler.UpArrowKey += new Action (() => Up ());
		handler.DownArrowKey += new Action (() => Down ());
		handler.LeftArrowKey += new Action (() => Left ());
		handler.RightArrowKey += new Action (() => Right ());
		// Releasing a key ends a movement only in Dynamo state. Left and Right leave IsMoving true
		// until this handler clears it.
		handler.LeftArrowKeyUp += new Action (() => {
			if (lever.workState == SecondClassLever.WorkState.Dynamo) {
				IsMoving = false;
			}
		});
		handler.RightArrowKeyUp += new Action (() => {
			if (lever.workState == SecondClassLever.WorkState.Dynamo) {
				IsMoving = false;
			}
		});
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Lifts the dynamometer by 0.05 only when the lever is enabled and Euquliable, the arm angle
	/// is not above its maximum and the current z passes CheckIntervals. onMoved fires with true
	/// and then false around the single step.
	/// </summary>
	private void Up()
	{
		if (!lever.IsEnable) {
			return;
		}

		if (!lever.Euquliable) {
			return;
		}

		if (lever.CurrentAngle > lever.MAX_ARM_ROTATE_ANGLE) {
			return;
		}

		if (!CheckIntervals ())
			return;

		IsMoving = true;
		transform.localPosition += new Vector3 (0f, 0.05f, 0f);
		IsMoving = false;
	}

	/// <summary>
	/// Mirrors Up: lowers by 0.05 unless the arm angle is already below its minimum.
	/// </summary>
	private void Down()
	{
		if (!lever.IsEnable) {
			return;
		}

		if (!lever.Euquliable) {
			return;
		}

		if (lever.CurrentAngle < lever.MIN_ARM_ROTATE_ANGLE) {
			return;
		}

		if (!CheckIntervals ())
			return;

		IsMoving = true;
		transform.localPosition += new Vector3 (0f, -0.05f, 0f);
		IsMoving = false;
	}

	/// <summary>
	/// Moves 0.05 along local +z, only in Dynamo state and with the arm angle inside its limits.
	/// Unlike Up, the step is made first and undone if CheckIntervals then fails. IsMoving stays
	/// true until the key-up handler clears it.
	/// </summary>
	private void Left()
	{
		if (!lever.IsEnable) {
			return;
		}

		if (!lever.Euquliable) {
			return;
		}

		if (lever.workState != SecondClassLever.WorkState.Dynamo) {
			return;
		}

		if (lever.CurrentAngle < lever.MIN_ARM_ROTATE_ANGLE || lever.CurrentAngle > lever.MAX_ARM_ROTATE_ANGLE) {
			return;
		}

		IsMoving = true;
		transform.localPosition += new Vector3 (0f, 0f, 0.05f);
		if (!CheckIntervals ())
			transform.localPosition -= new Vector3 (0f, 0f, 0.05f);
	}

	/// <summary>
	/// Same as Left, toward -z.
	/// </summary>
	private void Right()
	{
		if (!lever.IsEnable) {
			return;
		}

		if (!lever.Euquliable) {
			return;
		}

		if (lever.workState != SecondClassLever.WorkState.Dynamo) {
			return;
		}

		if (lever.CurrentAngle < lever.MIN_ARM_ROTATE_ANGLE || lever.CurrentAngle > lever.MAX_ARM_ROTATE_ANGLE) {
			return;
		}

		IsMoving = true;
		transform.localPosition += new Vector3 (0f, 0f, -0.05f);
		if (!CheckIntervals ())
			transform.localPosition -= new Vector3 (0f, 0f, -0.05f);
	}

	/// <summary>
	/// Drags the dynamometer toward the point the mouse ray hits, converted to the parent's space
	/// with a 0.69 offset on y. The x coordinate is kept.
	/// </summary>
	private void OnMouseDrag()
	{
		if (Fix) {
			return;
		}

		if (!lever.IsEnable) {
			return;
		}

		if (!lever.Euquliable) {
			return;
		}

		RaycastHit hit;
		hit = new RaycastHit();
		Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(mouseRay, out hit)) {
			Vector3 point = transform.parent.InverseTransformPoint(hit.point);
			float y = point.y - 0.69f;
			float z = point.z;
			// Past either angle limit, z is frozen at its current value.
			if (lever.CurrentAngle > lever.MAX_ARM_ROTATE_ANGLE || lever.CurrentAngle < lever.MIN_ARM_ROTATE_ANGLE) {
				z = transform.localPosition.z;
			} 
			// Upward y is refused while the angle is above the maximum, and downward or equal y is
			// refused while it is below the minimum.
			if (y > transform.localPosition.y) {
				if (lever.CurrentAngle > lever.MAX_ARM_ROTATE_ANGLE) {
					y = transform.localPosition.y;
				}
			} else {
				if (lever.CurrentAngle < lever.MIN_ARM_ROTATE_ANGLE) {
					y = transform.localPosition.y;
				} 
			}

			// The new position is applied, then rolled back as a whole if CheckIntervals fails.
			Vector3 previous = transform.localPosition;
			transform.localPosition = new Vector3 (transform.localPosition.x, y, z);
			if (!CheckIntervals ())
			{
				transform.localPosition = previous;
			} 
		}
	}

	/// <summary>
	/// Mouse press and release set IsMoving directly, so the lever sees a drag as movement.
	/// </summary>
	private void OnMouseDown()
	{
		IsMoving = true;
	}

	private void OnMouseUp()
	{
		IsMoving = false;
	}

	/// <summary>
	/// Returns true when local z lies strictly inside the span from the end clutch (lower bound) to
	/// the chain clutch (upper bound), widened by 0.01 on each side. For example, a chain at z 0.5
	/// and an end at z -0.3 accept -0.31 &lt; z &lt; 0.51. If the chain clutch is not at a greater
	/// z than the end clutch, nothing passes.
	/// </summary>
	private bool CheckIntervals()
	{
		Transform startPoint = lever.ChainPosition ();
		Transform endPoint = lever.GetEndPoint ();


		Vector3 posOne = transform.parent.InverseTransformPoint (startPoint.position);
		Vector3 posTwo = transform.parent.InverseTransformPoint (endPoint.position);
		return posOne.z + 0.01f > transform.localPosition.z && posTwo.z - 0.01f < transform.localPosition.z;

	}
}
