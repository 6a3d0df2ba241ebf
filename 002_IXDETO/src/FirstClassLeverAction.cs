/*
 * PlayMaker action that runs one chosen operation on the FirstClassLever of leverObject: copying
 * lengths, weight counts or forces into FSM variables, checking balance, changing settings, saving
 * or looking up measurements, or waiting for the next shoulder-state change. OnEnter resolves the
 * lever and dispatches; with everyFrame set, the query and balance options repeat in OnUpdate
 * without finishing, except that the balance check finishes once balance is found. ChangeArmState
 * subscribes a one-shot handler that OnExit removes if it never fired.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Действия рычага первого рода
/// </summary>
[ActionCategory("LeverActions")]
public class FirstClassLeverAction : FsmStateAction
{
	//-------------------------------------------------------------------------

	public FsmGameObject leverObject;

	/// <summary>
	/// Each value selects one branch in OnEnter; only the queries and the balance check repeat in
	/// OnUpdate.
	/// </summary>
	public enum Options
	{
		CheckEqulibrium,
		SetEnable,
		Reset,
		GetLeftLenghtShoulder,
		GetRightLenghtShoulder,
		GetLeftNumberWeights,
		GetRightNumberWeight,
		ChangeArmState,
		GetRightNewtons,
		GetLeftNewtons,
		BalanceableOnEmptyShoulders,
		SaveMeasurement,
		CheckExistCurrentMeasurement
	}

	public Options currentOption;

	public FsmEvent equlibriumEvent;

	public FsmInt leftShoulderLenght;
	public FsmInt rightShoulderLenght;
	public FsmInt leftWeightsCount;
	public FsmInt rightWeightCount;

	public FsmBool leverEnable;

	/// <summary>
	/// Read by each query to decide whether to finish now or keep updating every frame.
	/// </summary>
	public FsmBool everyFrame;

	public FsmEvent changeArmEvent;

	public FsmFloat rightNewtons;
	public FsmString rightNewtonsAsString;

	public FsmFloat leftNewtons;
	public FsmString leftNewtonsAsString;

	public FsmBool leverBalanceableOnEmptyShoulders;
	public FsmEvent existMeasurement;
	public FsmEvent notExistMeasurement;

	//-------------------------------------------------------------------------
	private Action onChangeShoulder;

	private FirstClassLever lever;

	/// <summary>
	/// Clears every reference; currentOption keeps its value.
	/// </summary>
	public override void Reset()
	{
		leverObject = null;
		equlibriumEvent = null;
		leftShoulderLenght = null;
		rightShoulderLenght = null;
		leftWeightsCount = null;
		rightWeightCount = null;
		leverEnable = null;
		everyFrame = null;
		changeArmEvent = null;
		rightNewtons = null;
		rightNewtonsAsString=null;
		leftNewtons = null;
		leftNewtonsAsString=null;
		leverBalanceableOnEmptyShoulders=null;
		existMeasurement = null;
		notExistMeasurement = null;
	}

	public override void OnEnter()
	{
		// With no object or no FirstClassLever on it, the action just finishes.
		if (this.leverObject.IsNone)
		{
			Finish();
			return;
		}

		// Cached so OnUpdate, OnExit and the change handler reuse it.
		this.lever = leverObject.Value.GetComponent<FirstClassLever>();
		if (this.lever == null)
		{
			Finish();
			return;
		}

		switch (currentOption)
		{
			case Options.CheckEqulibrium:
				this.CheckEqulibrium();
				break;
			case Options.GetLeftLenghtShoulder:
				this.GetLeftLenghtShoulder();
				break;
			case Options.GetLeftNumberWeights:
				this.GetLeftNumberWeights();
				break;
			case Options.GetRightLenghtShoulder:
				this.GetRightLenghtShoulder();
				break;
			case Options.GetRightNumberWeight:
				this.GetRightNumberWeight();
				break;
			case Options.Reset:
				this.lever.Reset();
				Finish();
				break;
			case Options.SetEnable:
				this.lever.IsEnable = this.leverEnable.Value;
				Finish();
				break;
			case Options.BalanceableOnEmptyShoulders:
				this.lever.BalanceableOnEmptyShoulders = this.leverBalanceableOnEmptyShoulders.Value;
				Finish();
				break;
			case Options.ChangeArmState:
				this.ChangeArm();
				break;
			case Options.GetLeftNewtons:
				this.GetLeftNewtons();
				break;
			case Options.GetRightNewtons:
				this.GetRightNewtons();
				break;
			case Options.SaveMeasurement:
				this.lever.SaveMeasurement();
				this.Finish();
				break;
			// Sends whichever event is set but does not call Finish, so with neither event set the
			// action stays active.
			case Options.CheckExistCurrentMeasurement:
				if (this.lever.CheckExistCurrentMeasurement())
				{
					if (this.existMeasurement != null)
					{
						Fsm.Event(this.existMeasurement);
					}
				}
				else
				{
					if (this.notExistMeasurement != null)
					{
						Fsm.Event(this.notExistMeasurement);
					}
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Options without a case here are ignored, since they already ran in OnEnter.
	/// </summary>
	public override void OnUpdate()
	{
		if (everyFrame.Value)
		{
			switch (currentOption)
			{
				case Options.CheckEqulibrium:
					this.CheckEqulibrium();
					break;
				case Options.GetLeftLenghtShoulder:
					this.GetLeftLenghtShoulder();
					break;
				case Options.GetLeftNumberWeights:
					this.GetLeftNumberWeights();
					break;
				case Options.GetRightLenghtShoulder:
					this.GetRightLenghtShoulder();
					break;
				case Options.GetRightNumberWeight:
					this.GetRightNumberWeight();
					break;
				case Options.GetLeftNewtons:
					this.GetLeftNewtons();
					break;
				case Options.GetRightNewtons:
					this.GetRightNewtons();
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Removes a ChangeArmState handler that has not fired, so later lever changes cannot send
	/// events after the state exits.
	/// </summary>
	public override void OnExit()
	{
		if (this.onChangeShoulder != null)
		{
			this.lever.onChangeShoulderState -= this.onChangeShoulder;
			this.onChangeShoulder = null;
		}
	}

	/// <summary>
	/// Balanced: sends equlibriumEvent and finishes. Unbalanced: finishes only without everyFrame,
	/// so with it the action polls until balance.
	/// </summary>
	private void CheckEqulibrium()
	{
		if (this.lever.IsEqulibrium())
		{
			Fsm.Event(this.equlibriumEvent);
			Finish();
		}
		else
		{
			if (!everyFrame.Value)
			{
				Finish();
			}
		}
	}

	/// <summary>
	/// The handler unsubscribes itself before sending changeArmEvent, so only the first
	/// shoulder-state change after entry sends the event; it is kept in a field so OnExit can
	/// remove it.
	/// </summary>
	private void ChangeArm()
	{
		this.onChangeShoulder = () =>
		{
			this.lever.onChangeShoulderState -= this.onChangeShoulder;
			this.onChangeShoulder = null;
			Fsm.Event(this.changeArmEvent);
			Finish();
		};
		this.lever.onChangeShoulderState += this.onChangeShoulder;
	}

	private void GetLeftLenghtShoulder()
	{
		Debug.Log("GetLeftLenghtShoulder");
		leftShoulderLenght.Value = this.lever.LeftShoulderLenght;
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	private void GetLeftNumberWeights()
	{
		leftWeightsCount.Value = this.lever.GetLeftChainWeightCount();
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	private void GetRightLenghtShoulder()
	{
		rightShoulderLenght.Value = this.lever.RightShoulderLenght;
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	private void GetRightNumberWeight()
	{
		rightWeightCount.Value = this.lever.GetRightChainWeightCount();
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	/// <summary>
	/// Stores the right chain's force both as a float and as its string form.
	/// </summary>
	private void GetRightNewtons()
	{
		rightNewtons.Value = this.lever.GetRightNewtons();
		rightNewtonsAsString.Value = this.lever.GetRightNewtons ().ToString ();
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	private void GetLeftNewtons()
	{
		leftNewtons.Value = this.lever.GetLeftNewtons();
		leftNewtonsAsString.Value = this.lever.GetLeftNewtons ().ToString ();
		if (!everyFrame.Value)
		{
			Finish();
		}
	}
}
