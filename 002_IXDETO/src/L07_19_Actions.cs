/*
 * Lets a PlayMaker state machine drive and query the L07_19_Controller found on
 * controllerGameObject, with currentOption choosing what OnEnter does. WaitMeasure and WaitStart
 * attach a one-shot handler to the controller's onMeasure or onStart callback and do not finish
 * the action, so the state stays active until the callback fires. CheckCompleteMeasures,
 * ClickOnButton and GetMeasure act at once and then finish. GetMeasure copies a stored measure
 * into FSM variables as rounded numbers and as strings.
 */
using System;
using HutongGames.PlayMaker;

[ActionCategory("L0706")]
public class L07_19_Actions : FsmStateAction
{
	public enum Option
	{
		WaitMeasure,
		WaitStart,
		CheckCompleteMeasures,
		ClickOnButton,
		GetMeasure
	}

	public L07_19_Actions.Option currentOption;

	public FsmGameObject controllerGameObject;

	public FsmEvent onMeasureEvent;

	public FsmEvent onStartEvent;

	public FsmEvent measuresComplete;

	public FsmEvent measuresNotComplete;

	public FsmInt measureNumber;

	public FsmFloat measureTime;

	public FsmString measureTimeStr;

	public FsmFloat measureLenght;

	public FsmString measureLenghtStr;

	public FsmFloat measurePower;

	public FsmString measurePowerStr;

	private L07_19_Controller controller;

	private Action measureAction;

	private Action startAction;

	public override void OnEnter()
	{
		switch (this.currentOption)
		{
		case L07_19_Actions.Option.WaitMeasure:
			this.WaitMeasure();
			break;
		case L07_19_Actions.Option.WaitStart:
			this.WaitStart();
			break;
		case L07_19_Actions.Option.CheckCompleteMeasures:
			this.CheckCompleteMeasures();
			break;
		case L07_19_Actions.Option.ClickOnButton:
			this.ClickOnButton();
			break;
		case L07_19_Actions.Option.GetMeasure:
			this.GetMeasure();
			break;
		}
	}

	private void WaitMeasure()
	{
		this.controller = this.controllerGameObject.Value.GetComponent<L07_19_Controller>();
		if (this.controller == null)
		{
			return;
		}
		// The handler detaches itself after it runs, so each entry into the state reacts to
		// exactly one measure. It sends onMeasureEvent, or finishes the action when no event is
		// assigned.
		this.measureAction = delegate
		{
			if (this.onMeasureEvent != null)
			{
				base.Fsm.Event(this.onMeasureEvent);
			}
			else
			{
				base.Finish();
			}
			this.controller.onMeasure -= this.measureAction;
		};
		this.controller.onMeasure += this.measureAction;
	}

	private void WaitStart()
	{
		this.controller = this.controllerGameObject.Value.GetComponent<L07_19_Controller>();
		if (this.controller == null)
		{
			return;
		}
		this.startAction = delegate
		{
			if (this.onStartEvent != null)
			{
				base.Fsm.Event(this.onStartEvent);
			}
			else
			{
				base.Finish();
			}
			this.controller.onStart -= this.startAction;
		};
		this.controller.onStart += this.startAction;
	}

	private void CheckCompleteMeasures()
	{
		this.controller = this.controllerGameObject.Value.GetComponent<L07_19_Controller>();
		if (this.controller == null)
		{
			return;
		}
		L07_19_Controller.Measure measure;
		// autoMeasurementStep - 1 is the index of the last measure the controller records before
		// it stops accepting clicks. With the default of 3, this asks whether index 2 exists,
		// which means three measures are stored.
		if (this.controller.GetMeasure(this.controller.autoMeasurementStep - 1, out measure))
		{
			base.Fsm.Event(this.measuresComplete);
		}
		else
		{
			base.Fsm.Event(this.measuresNotComplete);
		}
		base.Finish();
	}

	private void ClickOnButton()
	{
		this.controller = this.controllerGameObject.Value.GetComponent<L07_19_Controller>();
		if (this.controller == null)
		{
			return;
		}
		this.controller.ClickOnButton();
		base.Finish();
	}

	private void GetMeasure()
	{
		this.controller = this.controllerGameObject.Value.GetComponent<L07_19_Controller>();
		if (this.controller == null)
		{
			return;
		}
		L07_19_Controller.Measure measure;
		if (this.controller.GetMeasure(this.measureNumber.Value, out measure))
		{
			// Example: time 1.234 becomes 1.23, distant 85 becomes 0.85, and power becomes 0.85 /
			// 1.23 = 0.69. Power is computed from the already rounded values. A stored time of
			// zero gives Infinity or NaN here.
			float value = (float)Math.Round((double)measure.time, 2);
			float value2 = (float)Math.Round((double)(measure.distant / 100f), 2);
			float value3 = (float)Math.Round((double)(value2 / value), 2);
			this.measureTime.Value = value;
			this.measureTimeStr.Value = value.ToString();
			this.measureLenght.Value = value2;
			this.measureLenghtStr.Value = value2.ToString();
			this.measurePower.Value = value3;
			this.measurePowerStr.Value = value3.ToString();
		}
		// If measureNumber is out of range, the outputs keep their previous values and the action
		// still finishes.
		base.Finish();
	}
}
