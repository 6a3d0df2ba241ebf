/*
 * Connects the activation check to a PlayMaker state. Entering the state subscribes to the
 * ActivationChecker's callback and runs Check(); the result fires SuccessEvent or FailureEvent and
 * finishes the action.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Device)]
public class KeyActivatorActions : FsmStateAction
{
	public ActivationChecker ActivationChecker;
	public FsmEvent SuccessEvent;
	public FsmEvent FailureEvent;


	public override void OnEnter()
	{
		if(ActivationChecker != null)
		{
			// Subscribes before calling Check, because Check can invoke OnCheck synchronously.
			ActivationChecker.OnCheck += OnCheck;
			ActivationChecker.Check();
		}
	}

	public override void OnExit()
	{
		if(ActivationChecker != null)
		{
			// Unsubscribes so a late coroutine result cannot fire events into a state that has
			// been left.
			ActivationChecker.OnCheck -= OnCheck;
		}
	}

	private void OnCheck(bool b, string message)
	{
		if(b)
		{
			if(SuccessEvent != null)
			{
				Fsm.Event(SuccessEvent);
			}
		}
		else
		{
			// On failure the key panel is opened, and any non-empty message replaces the panel's
			// text. Finish runs in both cases.
			GUIManager.Instance.KeyActivator.Visible = true;
			if(message != string.Empty)
			{
				GUIManager.Instance.KeyActivator.ShowMessage(KeyActivator.ErrorIcon, message);
			}

			if(FailureEvent != null)
			{
				Fsm.Event(FailureEvent);
			}
		}

		Finish();
	}
}
