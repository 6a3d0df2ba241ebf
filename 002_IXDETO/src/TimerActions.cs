/*
 * PlayMaker action that forwards the chosen commands to GUIManager.Instance.Timer: show or hide
 * it, begin, pause, resume, stop, or copy its current time into an FSM float. OnEnter runs each
 * chosen command once. When everyFrame keeps the action running, OnUpdate keeps copying the
 * current time and repeats nothing else.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;
using IXDETO.ThreeGenUI;
using IXDETO;

[ActionCategory("NEW GUI")]
public class TimerActions : ParentActions {

	[Tooltip("Параметр видимости таймера")]
	public FsmBool visible;
	[Tooltip("В эту переменную можно сохранить текущее время таймера")]
	public FsmFloat time;

	private string[] options;
	private Dictionary<string, OptionInfo> optionsInfo;

	public TimerActions() {
		options = new string[] {
			"Visible",
			"Begin",
			"Pause",
			"Resume",
			"Stop",
			"CurrentTime",
		};
		// Visible and CurrentTime name the FSM fields they read or write, visible and time; the
		// other commands take no input.
		optionsInfo = new Dictionary<string, OptionInfo>() {
			{ "Visible", new OptionInfo("Visible", new string[]{"visible"}) },
			{ "Begin", new OptionInfo("Begin") },
			{ "Pause", new OptionInfo("Pause") },
			{ "Resume", new OptionInfo("Resume") },
			{ "Stop", new OptionInfo("Stop") },
			{ "CurrentTime", new OptionInfo("CurrentTime", new string[]{"time"}, true) },
		};
	}
	
	public override void OnEnter()
	{
		int[] choiceIndexes = GetChoicedIndexes();
		foreach (int index in choiceIndexes)
		{
			string option = options[index];
			if (option == "Visible") { GUIManager.Instance.Timer.SetVisible(visible.Value); }
			if (option == "Begin") { GUIManager.Instance.Timer.Begin(); }
			if (option == "Pause") { GUIManager.Instance.Timer.Pause(); }
			if (option == "Resume") { GUIManager.Instance.Timer.Resume(); }
			if (option == "Stop") { GUIManager.Instance.Timer.Stop(); }
			if (option == "CurrentTime") { time.Value = GUIManager.Instance.Timer.GetCurrentTime(); }
		}
		
		// When everyFrame is false, the action ends here and time keeps the value read on entry.
		if (!everyFrame.Value)
		{
			Finish();
		}
	}
	
	public override void OnUpdate()
	{
		int[] choiceIndexes = GetChoicedIndexes();
		foreach (int index in choiceIndexes)
		{
			string option = options[index];
			// Refreshing here lets other FSM actions read the running timer value from time on
			// every frame.
			if (option == "CurrentTime") { time.Value = GUIManager.Instance.Timer.GetCurrentTime(); }
		}
	}
	
	public override string[] OPTIONS()
	{
		return options;
	}
	
	public override Dictionary<string, OptionInfo> OptionsInfos()
	{
		return optionsInfo;
	}
}
