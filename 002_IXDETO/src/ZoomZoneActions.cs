/*
 * PlayMaker action that configures one of two zoom zones on GUIManager: which zone to target, its
 * visibility, camera, position, scale and anchor. OnEnter applies each chosen option to
 * targetInstance and always finishes at once, with no per-frame mode. Only the TargetInstance
 * option sets targetInstance, so every other option relies on it having been chosen in this entry
 * or an earlier one of this action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using IXDETO.ThreeGenUI;
using IXDETO;

[Serializable]
[ActionCategory("NEW GUI")]
public class ZoomZoneActions : ParentActions {
	public enum ZoneInstance { First, Second };

	public FsmBool visible;
	public FsmGameObject zoneCamera;
	public FsmVector2 position;
	public FsmVector2 scale;
	public UIAnchor.Side bindSide;
	public FsmVector2 sideOffset;

	public ZoneInstance zoneInstance;
	private IXDETO.ZoomZone targetInstance;

	private string[] options;
	private Dictionary<string, OptionInfo> optionsInfo;

	public ZoomZoneActions() {
		options = new string[] {
			"TargetInstance",
			"Visible",
			"SetZoneCamera",
			"ResetCamera",
			"SetPosition",
			"SetScale",
			"Anchor",
			"ResetAnchor",
		};
		optionsInfo = new Dictionary<string, OptionInfo>() {
			{ "TargetInstance", new OptionInfo("TargetInstance", new string[]{"zoneInstance"}) },
			{ "Visible", new OptionInfo("Visible", new string[]{"visible"}) },
			{ "SetZoneCamera", new OptionInfo("SetZoneCamera", new string[]{"zoneCamera"}) },
			{ "ResetCamera", new OptionInfo("ResetCamera", new string[]{string.Empty}) },
			{ "SetPosition", new OptionInfo("SetPosition", new string[]{"position"}) },
			{ "SetScale", new OptionInfo("SetScale", new string[]{"scale"}) },
			{ "Anchor", new OptionInfo("Anchor", new string[]{"bindSide", "sideOffset"}) },
			{ "ResetAnchor", new OptionInfo("ResetAnchor", new string[]{string.Empty}) },
		};
	}
	
	public override void OnEnter()
	{
		int[] choiceIndexes = GetChoicedIndexes();
		foreach (int index in choiceIndexes)
		{
			string option = options[index];
			if (option == "TargetInstance") { SetTargetInstance(); }
			if (option == "Visible") { targetInstance.Visible = visible.Value; }
			if (option == "SetZoneCamera") { SetZoneCamera(); }
			if (option == "ResetCamera") { targetInstance.ResetCamera(); }
			// Position and scale are assigned only when their FSM variables are set, so a None
			// variable leaves the zone's current value.
			if (option == "SetPosition" && !position.IsNone) { targetInstance.Position = position.Value; }
			if (option == "SetScale" && !scale.IsNone) { targetInstance.Scale = scale.Value; }
			// bindSide is a plain serialized enum rather than an FSM variable, so the side is
			// fixed in the inspector while the offset can come from the FSM.
			if (option == "Anchor") { targetInstance.SetAnchor(bindSide, sideOffset.Value); }
			if (option == "ResetAnchor") { targetInstance.ResetAnchor(); }
		}
		
		Finish();
	}

	private void SetTargetInstance() {
		// Any value other than First selects ZoomZone2.
		if (zoneInstance == ZoneInstance.First) {
			targetInstance = GUIManager.Instance.ZoomZone;
		} else {
			targetInstance = GUIManager.Instance.ZoomZone2;
		}
	}

	private void SetZoneCamera() {
		// The camera is left unchanged when the FSM variable is None or the object has no
		// ZoomCamera component.
		if (!zoneCamera.IsNone) {
			ZoomCamera cam = zoneCamera.Value.GetComponent<ZoomCamera>();
			if (cam != null) {
				targetInstance.ZoomCamera = cam;
			}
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
