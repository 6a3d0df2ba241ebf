/*
 * Simulates a second-class lever whose arm angle follows the dynamometer and whose weights hang on
 * a chain at one of the clutch points. Each Update derives the arm angle from the dynamometer,
 * rotates the arm and chain, recomputes the dynamometer reading and raises OnBalanced or
 * OnDisBalanced when the angle crosses 2 degrees. Tab toggles between Weights and Dynamo states.
 * Arrow releases in Weights state move the chain between clutches, and moving right is capped at
 * the clutch nearest the dynamometer. Measurements record the shoulder, weight count and
 * dynamometer positions so repeats can be detected.
 */
using UnityEngine;
using System.Collections;
using System;

public class SecondClassLever : Lever
{
	public Transform arm;
	public Transform angleOrienteer1;
	public Transform dynamometerPoint;
	public LeverDynamometr dynamometr;

	private LeverChain chain;

	private float currentAngle;

	public float CurrentAngle
	{
		get 
		{
			return currentAngle;
		}
	}

	private bool isEquilibrium;

	public bool IsEquilibrium
	{ 
		get { 
			return isEquilibrium;
		}

		set { 
			isEquilibrium = value;
		}
	}

	public Action OnBalanced = delegate () 
	{
	};

	public Action OnDisBalanced = delegate ()
	{
	};

	public Action OnDynamoMoved = delegate() {
	};

	public enum WorkState {Dynamo, Weights}
	/// <summary>
	/// Weights lets arrow keys move the chain, and Dynamo lets LeverDynamometr slide sideways.
	/// </summary>
	public WorkState workState = WorkState.Weights;

	/// <summary>
	/// These are ordered attachment points: index i counts as i + 1 segments in every force and
	/// length formula below.
	/// </summary>
	public Transform[] clutchs;
	/// <summary>
	/// -1 means no clutch has been chosen yet. ChainPosition and NearestOrienteer turn it into 0 on
	/// first use.
	/// </summary>
	private int chainPositionIndex = -1;
	private bool euquliable = true;
	private bool isEnable = true;

	public bool Euquliable
	{
		get 
		{
			return euquliable;
		}
		set 
		{
			euquliable = value;
		}
	}
	/// <summary>
	/// Set once the dynamometer reports any movement. From then until Reset, chain changes no
	/// longer start FallAnimation.
	/// </summary>
	private bool dynamoIsMoved;

	public Lerp armLerp;
	public Lerp dynamoLerp;

	public BoxCollider[] weightsColliders;

	/// <summary>
	/// Subscribes to the key handler from GUIManager. The measurement list is created here, so
	/// SaveMeasurement needs Start to have run first.
	/// </summary>
	void Start () 
	{
		KeyHandler handler = GUIManager.Instance.KeyHandler;
		handler.TabKeyUp += new Action (() => TabKeyUp());
		handler.LeftArrowKeyUp += new Action (() => Left());
		handler.RightArrowKeyUp += new Action (() => Right());

		dynamometr.onMoved += new Action<bool> (DynamoMoved);

		armLerp.enabled = true;
		measurements = new System.Collections.Generic.List<Measurement> ();
	}

	public Action<Vector3> onChainMoved = delegate(Vector3 globalPos) {
	};

	/// <summary>
	/// Picks the clutch nearest a world point, and a tie keeps the lower index because only a
	/// strictly smaller distance replaces it. The result is capped at the dynamometer's clutch:
	/// nearest index 5 with the dynamometer at 3 gives 3.
	/// </summary>
	public void ArrowMove(Vector3 globalPos)
	{
		float min = float.MaxValue;
		int index = 0;
		for (int i = 0; i < clutchs.Length; i++) {
			Transform trans = clutchs [i];
			float dist = Vector3.Distance (trans.position, globalPos);
			if (dist < min) {
				min = dist;
				index = i;
			}
		}
		chainPositionIndex = index;
		int indexOfDyno = Array.IndexOf (clutchs, GetNearestClutchToDynamo ());
		if (indexOfDyno != -1 && chainPositionIndex >= indexOfDyno) {
			chainPositionIndex = indexOfDyno;
		}
	}

	/// <summary>
	/// isMove is not read, so both press and release count as a move.
	/// </summary>
	void DynamoMoved(bool isMove)
	{
		OnDynamoMoved ();
		dynamoIsMoved = true;
	}

	/// <summary>
	/// Runs on key release, and only in Weights state with an existing chain.
	/// </summary>
	void Left()
	{
		if (!IsEnable) {
			return;
		}

		if (workState != WorkState.Weights || chain == null) {
			return;
		}
		PreviousChainPosition ();
	}

	void Right()
	{
		if (!IsEnable) {
			return;
		}

		if (workState != WorkState.Weights || chain == null) {
			return;
		}
		NextChainPosition ();
	}

	void TabKeyUp()
	{
		if (!IsEnable) {
			return;
		}

		// Switching enables the Lerp highlight on the part that becomes active and restores the
		// start colour of the other.
		if (workState == WorkState.Weights) {
			workState = WorkState.Dynamo;
			armLerp.enabled = false;
			armLerp.gameObject.GetComponent<Renderer> ().material.color = armLerp.startColor;
			dynamoLerp.enabled = true;
		} else {
			workState = WorkState.Weights;
			dynamoLerp.enabled = false;
			dynamoLerp.gameObject.GetComponent<Renderer> ().material.color = dynamoLerp.startColor;
			armLerp.enabled = true;
		}
	}


	void Update () 
	{
		// The order matters: the angle and chain position are updated before the force and balance
		// checks read them.
		CheckAngle ();
		RecalculateDynamoValue ();
		CheckEquilibrium ();

	}

	private void CheckEquilibrium()
	{
		// Events fire only on a change: entering |angle| < 2 fires OnBalanced once, and leaving
		// fires OnDisBalanced once.
		if (Math.Abs(currentAngle) < 2f) {
			if (!isEquilibrium) {
				isEquilibrium = true;
				OnBalanced ();
			}
		} else if (isEquilibrium) {
			isEquilibrium = false;
			OnDisBalanced ();
		}
	}

	private void CheckAngle()
	{
		// The angle is 180 minus the angle between the orienteer-to-dynamometer vector and the
		// dynamometer's forward axis. It is made negative when the dynamometer sits below the
		// orienteer in this object's space, so 170 degrees gives 10, or -10 when below.
		Vector3 localStopOrienteerPos = dynamometerPoint.position - angleOrienteer1.position;
		Vector3 localDynamoPos = dynamometerPoint.forward;
		float angle = 180 - Vector3.Angle (localStopOrienteerPos, localDynamoPos);	

		Vector3 global = this.transform.InverseTransformPoint (dynamometerPoint.position);
		Vector3 global2 = this.transform.InverseTransformPoint (angleOrienteer1.position);

		if (global.y < global2.y) {
			angle = -angle;
		} 

		currentAngle = angle;

		arm.localRotation = Quaternion.Euler (0, 0, 0 + angle);

		// Unless the dynamometer is being moved, it snaps to its nearest clutch every frame.
		if (!dynamometr.IsMoving) {
			dynamometerPoint.position = GetNearestClutchToDynamo ().position;
		}

		// The chain counter-rotates by the arm angle and sits 0.04 below its clutch in arm space.
		// onChainMoved fires only when that position actually changes.
		if (chain != null) {
			chain.transform.localRotation = Quaternion.Euler (0, 0, -currentAngle);
			Vector3 localPos = arm.InverseTransformPoint (ChainPosition ().position);
			if (chain.transform.localPosition != new Vector3 (localPos.x, localPos.y - 0.04f, localPos.z)) {
				chain.transform.localPosition = new Vector3 (localPos.x, localPos.y - 0.04f, localPos.z);
				onChainMoved (chain.transform.position);
			}
		}
	}

	/// <summary>
	/// A tie keeps the lower index, and an empty clutchs array throws on indexing.
	/// </summary>
	private Transform GetNearestClutchToDynamo()
	{
		float min = float.MaxValue;
		int index = 0;
		for (int i = 0; i < clutchs.Length; i++) {
			Transform trans = clutchs [i];
			float dist = Vector3.Distance (trans.position, dynamometerPoint.position);
			if (dist < min) {
				min = dist;
				index = i;
			}
		}
		return clutchs[index];
	}

	public Transform GetStartPoint()
	{
		return clutchs [0];
	}

	public Transform GetEndPoint()
	{
		return clutchs [clutchs.Length - 1];
	}

	/// <summary>
	/// A free weight flies to the chosen clutch, or to the chain's linkage point once a chain
	/// exists.
	/// </summary>
	public override Transform NearestOrienteer ()
	{
		if (chain == null) {
			if (chainPositionIndex == -1) {
				chainPositionIndex = 0;
			}
			return clutchs [chainPositionIndex];
		} else {
			return chain.GetLinkagePoint ();
		}
	}

	/// <summary>
	/// The first weight creates the chain under the arm at the current clutch, counter-rotated as
	/// in CheckAngle, and subscribes to its destroy and change events. Every weight then joins the
	/// chain and unlocks mouse dragging of the dynamometer.
	/// </summary>
	public override void AddWeight (LeverWeight weight)
	{
		if (chain == null) {
			GameObject chainGo = new GameObject ("chain");

			chain = chainGo.AddComponent<LeverChain> ();
			chainGo.transform.parent = arm;
			chainGo.transform.position = ChainPosition().position;
			chainGo.transform.localRotation = Quaternion.Euler (0, 0, -currentAngle);
			chain.destroy += new Action (() => OnChainDestroy ());
			chain.change += new Action (() => OnChainChange ());
		}

		chain.AddWeight (weight);
		weight.SetChain (chain);
		if (dynamometr.Fix) {
			dynamometr.Fix = false;
		}
	}

	private void OnChainDestroy()
	{
		// After the chain is destroyed, the next chain starts at the first clutch.
		chainPositionIndex = 0;
	}

	private void OnChainChange()
	{
		if (!dynamoIsMoved) {
			// Stopping and restarting by name replaces a running animation instead of stacking a
			// second copy.
			StopCoroutine ("FallAnimation");
			StartCoroutine ("FallAnimation");
		}
	}

	private IEnumerator FallAnimation()
	{
		float chainForce;
		if (chain == null) {
			chainForce = 0;
		} else {
			chainForce = (chain.GetWeightCount () * FORCE_OF_ONE_WEIGHT) * (chainPositionIndex + 1) *
				LENGH_OF_ONE_SEGMENT * 10;
		}
		// Any non-zero load collapses chainForce to 1, so the target angle is -40 degrees with
		// weights and 0 without.
		if (chainForce != 0) {
			chainForce = 1;
		}

		float angle = -40 * chainForce;

		if (CurrentAngle > angle) 
		{
			// The dynamometer drops 0.05 every 0.01 s until CheckAngle, running in Update, reports
			// an angle at or below the target.
			while (CurrentAngle > angle) {
				dynamometr.transform.localPosition += new Vector3 (0f, -0.05f, 0f);
				yield return new WaitForSeconds (0.01f);
			}
		}
	}

	public Transform ChainPosition()
	{
		if (chainPositionIndex == -1) {
			chainPositionIndex = 0;
		}
		return clutchs [chainPositionIndex];
	}

	/// <summary>
	/// Advances one clutch, clamped first to the last clutch and then to the dynamometer's clutch,
	/// and restarts the fall animation.
	/// </summary>
	private Transform NextChainPosition()
	{
		chainPositionIndex++;
		if (chainPositionIndex >= clutchs.Length) {
			chainPositionIndex = clutchs.Length - 1;
		}

		int indexOfDyno = Array.IndexOf (clutchs, GetNearestClutchToDynamo ());
		if (indexOfDyno != -1 && chainPositionIndex >= indexOfDyno) {
			chainPositionIndex = indexOfDyno;
		}

		OnChainChange();

		return ChainPosition ();
	}

	private Transform PreviousChainPosition()
	{
		chainPositionIndex--;

		OnChainChange();

		return ChainPosition ();
	}

	/// <summary>
	/// Balances moments: reading = weights × FORCE_OF_ONE_WEIGHT × chain arm ÷ dynamometer arm,
	/// where each arm is (index + 1) × LENGH_OF_ONE_SEGMENT. With 2 weights at index 1 and the
	/// dynamometer at index 3, the segment cancels, giving 2 × FORCE_OF_ONE_WEIGHT × 2 ÷ 4.
	/// ForceValue drops readings outside ±10.
	/// </summary>
	private void RecalculateDynamoValue()
	{
		if (chain == null) {
			dynamometr.ForceValue = 0;
			return;
		}
		float clutchForce = (chain.GetWeightCount () * FORCE_OF_ONE_WEIGHT) * (chainPositionIndex + 1) * LENGH_OF_ONE_SEGMENT;
		float dLen = (Array.IndexOf(clutchs, GetNearestClutchToDynamo()) + 1) * LENGH_OF_ONE_SEGMENT;
		dynamometr.ForceValue = clutchForce / dLen;
	}

	public float GetShoulderLenght()
	{
		// Returns (index + 1) segments, rounded to two decimals.
		return (float)Math.Round (((chainPositionIndex + 1) * LENGH_OF_ONE_SEGMENT), 2);
	}

	public int GetChainPosition()
	{
		return chainPositionIndex;
	}

	/// <summary>
	/// Releases all weights and returns the dynamometer to the last clutch, with the arm level and
	/// Fix set. Setting chainPositionIndex to -1 makes the next chain start at clutch 0.
	/// </summary>
	public void Reset()
	{
		if (chain != null) {
			chain.ReleaseAll ();
		}
		chainPositionIndex = -1;
		dynamometr.transform.position = GetEndPoint ().position;
		arm.localRotation = Quaternion.Euler (0, 0, 0 + 0);
		dynamoIsMoved = false;
		isEquilibrium = false;
		euquliable = true;
		currentAngle = 0;
		dynamometr.Fix = true;
	}

	public float GetDynamoLenght()
	{
		return (float)Math.Round (((Array.IndexOf(clutchs, GetNearestClutchToDynamo()) + 1) * LENGH_OF_ONE_SEGMENT), 2);
	}

	public float GetShoulderNewtons()
	{
		if (chain == null) {
			return 0;
		}
		// This is the load's moment, the same numerator that RecalculateDynamoValue divides.
		return (float)Math.Round (((chain.GetWeightCount () * FORCE_OF_ONE_WEIGHT) * (chainPositionIndex + 1) * LENGH_OF_ONE_SEGMENT), 2);
	}

	public float GetDynamoNewtons()
	{
		return (float)Math.Round (dynamometr.ForceValue, 2);
	}

	/// <summary>
	/// Setting it also toggles every weight collider, so weights cannot be clicked while the lever
	/// is disabled.
	/// </summary>
	public bool IsEnable
	{
		get 
		{
			return isEnable;
		}
		set
		{
			isEnable = value;
			foreach (var weight in weightsColliders) {
				weight.enabled = isEnable;
			}
		}
	}

	/// <summary>
	/// Positions are stored 1-based, as clutch index + 1.
	/// </summary>
	public struct Measurement {
		public int shoulderLenght, weightCount, dynamoPos;
		public static bool Compare(Measurement A, Measurement B) {
			return (A.shoulderLenght == B.shoulderLenght) &&
			       (A.weightCount == B.weightCount) &&
			       (A.dynamoPos == B.dynamoPos);
		}
	}

	private System.Collections.Generic.List<Measurement> measurements;

	public void SaveMeasurement()
	{
		if (chain == null) {
			return;
		}
		measurements.Add (new Measurement(){
			dynamoPos = Array.IndexOf (clutchs, GetNearestClutchToDynamo ()) + 1,
			shoulderLenght = chainPositionIndex + 1,
			weightCount = chain.GetWeightCount ()});
	}

	/// <summary>
	/// Builds the current record from the same fields SaveMeasurement stores and searches the list
	/// linearly. A chain must exist, because the weight count is read from it.
	/// </summary>
	public bool CheckExistCurrentMeasurement()
	{
		Measurement current = new Measurement ();
		current.dynamoPos = Array.IndexOf (clutchs, GetNearestClutchToDynamo ()) + 1;
		current.shoulderLenght = chainPositionIndex + 1;
		current.weightCount = chain.GetWeightCount ();
		foreach (var i in measurements) {
			if (Measurement.Compare (i, current)) {
				return true;
			}
		}
		return false;
	}
}
