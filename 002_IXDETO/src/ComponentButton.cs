using UnityEngine;
using System;
using IXDETO;

public class ComponentButton : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent {
	public enum TargetActivity { Graph, Handbook, Table, Help };

	public TargetActivity Target;
	public System.Action<bool> onVisibleChange;

	private System.Action clickOn = ()=>{};

// Свойства *********************************************************************
	
	public bool Visible {
		get {
			return gameObject.active;
		}
		set {
			// Setting the same value does nothing, so listeners fire only on real changes.
			if (Visible != value) {
				gameObject.SetActive(value);
				if (onVisibleChange != null) {
					onVisibleChange(value);
				}
			}
		}
	}
	
	/// <summary>
	/// Only Help gets a built-in handler, which Default does not clear; other targets rely on
	/// handlers assigned from outside.
	/// </summary>
	public void ClickOnButton() {
		if (Target == TargetActivity.Help) {
			GUIManager.Instance.HelpDialog.Visible = !GUIManager.Instance.HelpDialog.Visible;
		}
		ClickOn();
		GUIManager.Instance.FocusController.Focus(this);
	}

	public Action ClickOn {
		get {
			return clickOn;
		}
		set {
			clickOn = value;
		}
	}
	
// Методы контроллера фокуса **********************************************************
	
	public void OnReceiveFocus() {
	}
	
	public void OnLostFocus() {
	}
	
	/// <summary>
	/// Removes all click handlers and hides the button without raising onVisibleChange.
	/// </summary>
	public void Default() {
		ClickOn = ()=>{};
		gameObject.SetActive(false);
	}
}
