/*
 * PlayMaker action that arms ClickOnObject components, so that their next click sends a chosen FSM
 * event and stores the clicked object. In Single mode one target gets one event. In List mode each
 * target gets the event at the same index. Every armed handler runs once and then detaches itself.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

/// <summary>
/// Добавляет евент на ClickOnObject, позволяя автоматизировать их ответ.
/// </summary>
[ActionCategory("CustomGUI")]
public class ClickOnObjectPMController : FsmStateAction {

	public enum Action {
		Single,
		List
	}

	public FsmGameObject singleTarget;

	public FsmEvent singleEvent;

	public FsmGameObject listGameObjectTarget;

	public FsmGameObject[] listTarget;

	public FsmEvent[] listEvent;

	public FsmGameObject storeClickedObject;

	public Action action;

	//Задает для цели eвент при нажатие!!!

	public override void OnEnter () {

		switch (this.action)
		{
			case Action.List:
				this.List();
				break;
			case Action.Single:
				this.Single();
				break;

		}

	}

	private void Single () {
		if (singleTarget.Value != null)
		{
            ClickOnObject objectComponent = this.singleTarget.Value.GetComponent<ClickOnObject>();
            if (objectComponent != null)
            {
				this.AddEventToClickObject(objectComponent, this.singleEvent);
            }
		}
	}

	private void List () {
		for (int i = 0; i < listTarget.Length; i++)
		{
			GameObject gameObjectComponent = this.listTarget[i].Value;
			// listEvent needs at least as many entries as listTarget, because both arrays are read
			// with the same index.
			FsmEvent fsmEvent = listEvent[i];
			ClickOnObject objectComponent = gameObjectComponent.GetComponent<ClickOnObject>();	
			if (objectComponent != null)
			{
				this.AddEventToClickObject(objectComponent, fsmEvent);
			}
		}
	}

	private void AddEventToClickObject (ClickOnObject clickComponent, FsmEvent evt) {
		System.Action method = null;
		// The handler removes itself after its first call, so each arming sends at most one event.
		method = delegate
		{
			this.storeClickedObject.Value = clickComponent.gameObject;
			this.Fsm.Event(evt);
			clickComponent.action -= method;
		};
		// The empty default stays under the handler, so unsubscribing never leaves the action null.
		clickComponent.action = delegate() { };
		clickComponent.action += method;
	}

}
