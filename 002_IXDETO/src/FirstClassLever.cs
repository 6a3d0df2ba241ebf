/*
 * Models a first-class lever with two shoulders measured in segments, each carrying a LeverChain
 * of hung weights. The arm picked by Tab or a click decides which chain the arrow keys move and
 * where AddWeight hangs a weight; the lineage's arrows can also set both lengths. Each chain move
 * or added weight fires the chain's change event into ChangeShoulderState, which compares the two
 * moments, restarts RotateToAngle toward a target tilt and raises onChangeShoulderState. Start
 * also creates the list that saved snapshots of lengths and weight counts go into.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Система рычаг первого рода
/// </summary>
public class FirstClassLever : Lever
{

	public int leftShoulderLenght = 3;
	public int rightShoulderLenght = 2;


	/// <summary>
	/// In ChangeShoulderState, when the larger moment is at most this times the smaller, the tilt
	/// is scaled down instead of being the full maximum.
	/// </summary>
	public float FACTOR_OF_DIFFERECE_MOMENTS_OF_FORCE = 2f;

	/// <summary>
	/// Setting a length only writes the field and runs the change checks; it neither moves a chain
	/// nor recomputes the tilt.
	/// </summary>
	public int LeftShoulderLenght
	{
		get { return leftShoulderLenght; }
		set
		{
			leftShoulderLenght = value;
			CheckShoulderLenght();
			CheckArmRotateAngle();
		}
	}

	public int RightShoulderLenght
	{
		get { return rightShoulderLenght; }
		set
		{
			rightShoulderLenght = value;
			CheckShoulderLenght();
			CheckArmRotateAngle();
		}
	}


	/// <summary>
	/// Last lengths reported by CheckShoulderLenght; they start at 0, so an early check reports a
	/// change.
	/// </summary>
	private int oldLeftShoulderLenght;
	private int oldRightShoulderLengh;


	/// <summary>
	/// Both start as empty delegates, so invoking needs no null check; ChangeShoulderLenght fires
	/// on each one-segment step, onChangeShoulderState after each rebalance.
	/// </summary>
	public System.Action ChangeShoulderLenght = delegate { };
	public System.Action onChangeShoulderState = delegate { };

	/// <summary>
	/// Indexed by NearestOrienteer as 6 − left length and 5 + right length, so lengths 1 to 6 use
	/// indices 5 down to 0 and 6 up to 11.
	/// </summary>
	public Transform[] orienteers;

	public GameObject Arms;
	public GameObject LeftArm;
	public GameObject RightArm;

	private GameObject currentArm;

	private bool IsEquilibrium = true;

	public GameObject chains;
	private GameObject leftChains;
	private GameObject rightChains;

	public LeverLineage lineage;


	private bool isEnable = true;




	//-------------------------------------------------------------------------------------

	private void Start()
	{
		SetLeftArmAsCurrent();

		// Needs a GameObject named GUI with a KeyHandler, otherwise Start fails here.
		var keyHandler = GameObject.Find("GUI").GetComponent<KeyHandler>();
		keyHandler.LeftArrowKeyUp += () => { KeyUpOnLeftArrow(); };
		keyHandler.RightArrowKeyUp += () => { KeyUpOnRightArrow(); };
		keyHandler.TabKeyUp += () => { KeyUpOnTab(); };
		this.lineage.onArrowMoved += () => { OnArrowMoved(); };
		this.LeftArm.GetComponent<ClickOnObject>().action += () => { SetLeftArmAsCurrent(); };
		this.RightArm.GetComponent<ClickOnObject>().action += () => { SetRightArmAsCurrent(); };

		measurements = new List<Measurement>();
	}



	/// <summary>
	/// Steps each shoulder toward its lineage arrow value one segment at a time, so each step moves
	/// the chain and fires its events; right length 2 and arrow 5 give three
	/// MoveRightChainToRightSide calls. The step methods stop at 1 and 6, so values beyond that
	/// leave the length at the limit.
	/// </summary>
	private void OnArrowMoved()
	{
		int rightShoulder = this.lineage.rightArrow.ArrowValue;
		int leftShoulder = this.lineage.leftArrow.ArrowValue;

		if (RightShoulderLenght != rightShoulder)
		{
			int diff = Math.Abs(RightShoulderLenght - rightShoulder);
			if (RightShoulderLenght > rightShoulder)
			{
				for (int i = 0; i < diff; i++)
				{
					MoveRightChainToLeftSide();
				}
			}
			else
			{
				for (int i = 0; i < diff; i++)
				{
					MoveRightChainToRightSide();
				}
			}
		}

		if (LeftShoulderLenght != leftShoulder)
		{
			int diff = Math.Abs(LeftShoulderLenght - leftShoulder);
			if (LeftShoulderLenght > leftShoulder)
			{
				for (int i = 0; i < diff; i++)
				{
					MoveLeftChainToRightSide();
				}
			}
			else
			{
				for (int i = 0; i < diff; i++)
				{
					MoveLeftChainToLeftSide();
				}
			}
		}
	}


	/// <summary>
	/// Toggles the selected arm, picking the left one when none is selected.
	/// </summary>
	private void KeyUpOnTab()
	{
		if (!IsEnable)
		{
			return;
		}
		if (currentArm == null)
		{
			SetLeftArmAsCurrent();
		}
		else if (currentArm == LeftArm)
		{
			SetRightArmAsCurrent();
		}
		else if (currentArm == RightArm)
		{
			SetLeftArmAsCurrent();
		}
	}


	private void KeyUpOnLeftArrow()
	{
		if (!IsEnable)
		{
			return;
		}
		if (currentArm == RightArm)
		{
			MoveRightChainToLeftSide();
		}
		else if (currentArm == LeftArm)
		{
			MoveLeftChainToLeftSide();
		}
	}

	private void KeyUpOnRightArrow()
	{
		if (!IsEnable)
		{
			return;
		}
		if (currentArm == RightArm)
		{
			MoveRightChainToRightSide();
		}
		else if (currentArm == LeftArm)
		{
			MoveLeftChainToRightSide();
		}
	}



	/// <summary>
	/// Lengthens the right shoulder while it is 5 or less, so 6 is the top. The chain's MoveToRight
	/// shifts it 0.20 and raises its change event, which runs ChangeShoulderState; with no chain
	/// yet only the count changes.
	/// </summary>
	public void MoveRightChainToRightSide()
	{
		if (rightShoulderLenght <= 5)
		{
			rightShoulderLenght++;
			ChangeShoulderLenght();
			if (rightChain != null)
			{
				rightChain.MoveToRight();
			}
		}
	}

	/// <summary>
	/// Переместить правую цепь на ближе оси вращения (точки опоры)
	/// </summary>
	public void MoveRightChainToLeftSide()
	{
		if (rightShoulderLenght > 1)
		{
			rightShoulderLenght--;
			ChangeShoulderLenght();
			if (rightChain != null)
			{
				rightChain.MoveToLeft();
			}
		}
	}

	public void MoveLeftChainToRightSide()
	{
		if (leftShoulderLenght > 1)
		{
			leftShoulderLenght--;
			ChangeShoulderLenght();
			if (leftChain != null)
			{
				leftChain.MoveToRight();
			}
		}
	}

	public void MoveLeftChainToLeftSide()
	{
		if (leftShoulderLenght <= 5)
		{
			leftShoulderLenght++;
			ChangeShoulderLenght();
			if (leftChain != null)
			{
				leftChain.MoveToLeft();
			}
		}
	}

	/// <summary>
	/// Editor only: applies lengths or ArmRotateAngle edited in the Inspector during play.
	/// </summary>
	private void Update()
	{
		if (Application.isEditor)
		{
			CheckShoulderLenght();
			CheckArmRotateAngle();
		}
	}

	private void CheckShoulderLenght()
	{
		if (oldLeftShoulderLenght != leftShoulderLenght || oldRightShoulderLengh != rightShoulderLenght)
		{
			ChangeShoulderLenght();
			oldLeftShoulderLenght = leftShoulderLenght;
			oldRightShoulderLengh = rightShoulderLenght;
		}
	}

	private void CheckArmRotateAngle()
	{
		if (oldArmRotateAngle != ArmRotateAngle)
		{
			SetArmRotateAngle(ArmRotateAngle);
			oldArmRotateAngle = ArmRotateAngle;
		}
	}

	/// <summary>
	/// Angles outside MIN..MAX are ignored, not clamped. Arms turn about x by 90 − angle (10 gives
	/// 80), chains about z by the angle itself; currentArmAngle keeps it as the start for the next
	/// RotateToAngle.
	/// </summary>
	private void SetArmRotateAngle(float angle)
	{
		if (angle >= MIN_ARM_ROTATE_ANGLE && angle <= MAX_ARM_ROTATE_ANGLE)
		{
			Arms.transform.localRotation = Quaternion.Euler(90f - angle, 0f, 0f);
			if (rightChain != null)
			{
				rightChain.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
			}
			if (leftChain != null)
			{
				leftChain.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
			}
			currentArmAngle = angle;
		}
	}

	private float currentArmAngle = 0f;
	private float angleToRotate = 0f;

	/// <summary>
	/// Every 0.01 s this moves a fraction 0.005 × gap of the remaining gap, so big gaps close
	/// faster: from 0 toward 40, t = 0.2 gives 8, then t = 0.16 gives 13.12. It ends within 0.01
	/// degrees; the target is read once, so a new target needs a restart.
	/// </summary>
	private System.Collections.IEnumerator RotateToAngle()
	{
		float angle = this.angleToRotate;
		float newAngle = this.currentArmAngle;
		do
		{
			newAngle = Mathf.LerpAngle(newAngle, angle, 0.005f * Math.Abs(angle - newAngle));
			this.SetArmRotateAngle(newAngle);
			yield return new WaitForSeconds(0.01f);
		} while (Math.Abs(angle - newAngle) > 0.01f);
	}



	/// <summary>
	/// Длинна левого рычага
	/// </summary>
	/// <returns></returns>
	public int GetLeftShoulderLenght()
	{
		return leftShoulderLenght;
	}

	/// <summary>
	/// Длинна правого рычага
	/// </summary>
	/// <returns></returns>
	public int GetRightShoulderLenght()
	{
		return rightShoulderLenght;
	}

	/// <summary>
	/// Returns the last weight's linkage point on the selected arm's chain, else the orienteer for
	/// that arm's length, e.g. right length 3 gives index 8. Throws when no arm is selected.
	/// </summary>
	public override Transform NearestOrienteer()
	{
		if (currentArm == RightArm)
		{
			if (rightChain != null)
				return rightChain.GetLinkagePoint();
			return this.orienteers[5 + this.rightShoulderLenght];
		}
		else if (currentArm == LeftArm)
		{
			if (leftChain != null)
				return leftChain.GetLinkagePoint();
			return orienteers[6 - this.leftShoulderLenght];
		}
		else
		{
			throw new System.Exception("You need to choice arm by press key TAB");
		}
	}


	private LeverChain leftChain;
	private LeverChain rightChain;

	/// <summary>
	/// Creates the left chain on first use at the weight's position, tilted to the current arm
	/// angle, and routes its change event into ChangeShoulderState; the chain's AddWeight then
	/// fires that event, so each weight triggers a rebalance.
	/// </summary>
	private void AddLeftWeights(LeverWeight weight)
	{
		if (this.leftChain == null)
		{
			var left = new GameObject("leftChain");
			left.transform.parent = this.chains.transform;
			left.transform.localPosition = Vector3.zero;
			this.leftChain = left.AddComponent<LeverChain>();
			this.leftChain.transform.position = weight.transform.position;
			this.leftChain.transform.localRotation = Quaternion.Euler(0f, 0f, this.currentArmAngle);
			this.leftChain.change += () => { ChangeShoulderState(); };
		}

		weight.SetChain(this.leftChain);
		this.leftChain.AddWeight(weight);
	}



	private void AddRightWeights(LeverWeight weight)
	{
		if (this.rightChain == null)
		{
			var right = new GameObject("rightChain");
			right.transform.parent = this.chains.transform;
			right.transform.localPosition = Vector3.zero;
			this.rightChain = right.AddComponent<LeverChain>();
			this.rightChain.transform.position = weight.transform.position;
			this.rightChain.transform.localRotation = Quaternion.Euler(0f, 0f, this.currentArmAngle);
			this.rightChain.change += () => { ChangeShoulderState(); };
		}

		weight.SetChain(this.rightChain);
		this.rightChain.AddWeight(weight);
	}


	/// <summary>
	/// Moments are 0 for a missing chain. With defaults, left 1 weight at 3 segments gives 0.06 and
	/// right 1 at 2 gives 0.04; 0.06 ≤ 0.04 × 2, so angle = 40 × 0.06 / 0.08 = 30, negated to −30
	/// as the left is heavier. A scaled tilt is at least MAX / factor, 20 here.
	/// </summary>
	private void ChangeShoulderState()
	{
		float currentLeftNewtons = 0;
		float currentRightNewtons = 0;
		if (this.leftChain != null)
		{
			currentLeftNewtons = CalculateMomentOfForce(this.leftShoulderLenght, this.leftChain.GetWeightCount());
		}
		if (this.rightChain != null)
		{
			currentRightNewtons = CalculateMomentOfForce(this.rightShoulderLenght, this.rightChain.GetWeightCount());
		}

		var angle = this.MAX_ARM_ROTATE_ANGLE;
		Debug.Log("ANGLE = " + angle);
		var larger = Math.Max(currentLeftNewtons, currentRightNewtons);
		var smaller = Math.Min(currentLeftNewtons, currentRightNewtons);
		// With both moments 0 this divides 0 by 0; the equality check below then sets angle to 0.
		if (larger <= smaller * this.FACTOR_OF_DIFFERECE_MOMENTS_OF_FORCE)
		{
			angle *= larger / (smaller * this.FACTOR_OF_DIFFERECE_MOMENTS_OF_FORCE);
			Debug.Log("ANGLE = " + angle);
		}

		if (currentLeftNewtons > currentRightNewtons)
		{
			angle = -angle;
		}

		// Exact comparison; with a force of 1, 2 weights at 3 segments and 3 at 2 both give 6 ×
		// 0.02 and match.
		if (currentLeftNewtons == currentRightNewtons)
		{
			angle = 0;
		}

		// Stopping by name cancels a rotation still heading to the old target before the new one
		// starts.
		this.StopCoroutine("RotateToAngle");
		this.angleToRotate = angle;
		this.StartCoroutine("RotateToAngle");
		this.IsEquilibrium = currentLeftNewtons == currentRightNewtons;
		this.onChangeShoulderState();
	}


	public override void AddWeight(LeverWeight weight)
	{
		if (currentArm == LeftArm)
		{
			AddLeftWeights(weight);
		}
		else if (currentArm == RightArm)
		{
			AddRightWeights(weight);
		}
	}

	/// <summary>
	/// Highlights the chosen arm through its Lerp and restores the other arm's start color.
	/// </summary>
	public void SetRightArmAsCurrent()
	{
		this.RightArm.GetComponent<Lerp>().enabled = true;
		var lerp = this.LeftArm.GetComponent<Lerp>();
		lerp.enabled = false;
		this.LeftArm.GetComponent<Renderer>().material.color = lerp.startColor;
		currentArm = RightArm;
	}

	public void SetLeftArmAsCurrent()
	{
		this.LeftArm.GetComponent<Lerp>().enabled = true;
		var lerp = this.RightArm.GetComponent<Lerp>();
		lerp.enabled = false;
		this.RightArm.GetComponent<Renderer>().material.color = lerp.startColor;
		currentArm = LeftArm;
	}

	/// <summary>
	/// Afterwards the arrow keys and AddWeight do nothing and NearestOrienteer throws until an arm
	/// is chosen again.
	/// </summary>
	private void ResetCurrentArm()
	{
		var lerpR = this.RightArm.GetComponent<Lerp>();
		lerpR.enabled = false;
		this.RightArm.GetComponent<Renderer>().material.color = lerpR.startColor;
		var lerpL = this.LeftArm.GetComponent<Lerp>();
		lerpL.enabled = false;
		this.LeftArm.GetComponent<Renderer>().material.color = lerpL.startColor;
		currentArm = null;
	}

	public override bool CurrentArmExist()
	{
		return currentArm != null;
	}

	/// <summary>
	/// Weights × one-weight force × segments × segment length; 2 weights at 3 segments with
	/// defaults give 0.12.
	/// </summary>
	private float CalculateMomentOfForce(int numberOfSegment, int numberOfWeight)
	{
		return numberOfWeight * this.FORCE_OF_ONE_WEIGHT * numberOfSegment * this.LENGH_OF_ONE_SEGMENT;
	}

	/// <summary>
	/// With no chain on either side this is false unless BalanceableOnEmptyShoulders is set;
	/// otherwise the last rebalance result is returned.
	/// </summary>
	public bool IsEqulibrium()
	{
		if (!this.isBalanceableOnEmptyShoulder && this.leftChain == null && this.rightChain == null)
		{
			return false;
		}
		return this.IsEquilibrium;
	}

	private bool isBalanceableOnEmptyShoulder;

	public bool BalanceableOnEmptyShoulders
	{
		get
		{
			return this.isBalanceableOnEmptyShoulder;
		}
		set
		{
			this.isBalanceableOnEmptyShoulder = value;
		}
	}

	/// <summary>
	/// Get number of weights on left chain
	/// </summary>
	/// <returns>Number of weights</returns>
	public int GetLeftChainWeightCount()
	{
		if (leftChain == null)
			return 0;
		return this.leftChain.GetWeightCount();
	}

	/// <summary>
	/// Get number of weights on right chain
	/// </summary>
	/// <returns>Number of weights</returns>
	public int GetRightChainWeightCount()
	{
		if (rightChain == null)
			return 0;
		return this.rightChain.GetWeightCount();
	}

	public float GetRightNewtons()
	{
		if (rightChain == null)
			return 0;
		return this.rightChain.GetWeightCount() * this.FORCE_OF_ONE_WEIGHT;
	}

	public float GetLeftNewtons()
	{
		if (leftChain == null)
			return 0;
		return this.leftChain.GetWeightCount() * this.FORCE_OF_ONE_WEIGHT;
	}


	/// <summary>
	/// Сброс параметров на значние по умолчанию
	/// </summary>
	public void Reset()
	{
		// Releases all weights, then sets both lengths to 1 through the setters so the
		// length-change event can fire.
		if (this.leftChain != null)
		{
			this.leftChain.ReleaseAll();
		}
		if (this.rightChain != null)
		{
			this.rightChain.ReleaseAll();
		}
		LeftShoulderLenght = 1;
		RightShoulderLenght = 1;
	}

	/// <summary>
	/// Enable or disable the mouse controll of lever
	/// </summary>
	public bool IsEnable
	{
		get
		{
			return isEnable;
		}
		// Also switches every collider in weightsColliders; the key handlers check this flag too.
		set
		{
			this.isEnable = value;
			foreach (var collider in weightsColliders)
			{
				collider.enabled = this.isEnable;
			}
		}
	}

	public BoxCollider[] weightsColliders;




	/// <summary>
	/// Структура представляет из себя хранилище состояния рычага
	/// </summary>
	public struct Measurement
	{
		public int leftShoulderLenght;
		public int leftWeightCount;
		public int rightShoulderLenght;
		public int rightWeightCount;

		public static bool Compare(Measurement A, Measurement B)
		{
			return A.leftShoulderLenght == B.leftShoulderLenght
				&& A.leftWeightCount == B.leftWeightCount
				&& A.rightShoulderLenght == B.rightShoulderLenght
				&& A.rightWeightCount == B.rightWeightCount;
		}
	}

	private List<Measurement> measurements;

	/// <summary>
	/// Save current state of lever
	/// </summary>
	public void SaveMeasurement()
	{
		// Needs both chains; identical snapshots are appended again.
		if (rightChain == null || leftChain == null)
		{
			return;
		}

		var measurement = new Measurement
		{
			leftShoulderLenght = this.LeftShoulderLenght,
			leftWeightCount = this.leftChain.GetWeightCount(),
			rightShoulderLenght = this.RightShoulderLenght,
			rightWeightCount = this.rightChain.GetWeightCount()
		};

		measurements.Add(measurement);
	}

	/// <summary>
	/// Check exist current measurement in list
	/// </summary>
	/// <returns></returns>
	public bool CheckExistCurrentMeasurement()
	{
		// Builds the current snapshot, with 0 weights for a missing chain, and searches the saved
		// list linearly.
		Measurement currentMeasurement = new Measurement();
		currentMeasurement.leftShoulderLenght = this.LeftShoulderLenght;
		currentMeasurement.leftWeightCount = this.GetLeftChainWeightCount();
		currentMeasurement.rightShoulderLenght = this.RightShoulderLenght;
		currentMeasurement.rightWeightCount = this.GetRightChainWeightCount();

		foreach (Measurement p in measurements)
		{
			if (Measurement.Compare(p, currentMeasurement))
			{
				return true;
			}
		}
		return false;
	}
}
