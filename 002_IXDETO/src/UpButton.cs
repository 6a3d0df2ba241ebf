/*
 * Button component that runs the Click delegate when ClickHandle is called, and keeps its collider
 * enabled only while Click holds added handlers.
 */
using System;
using UnityEngine;

public class UpButton : MonoBehaviour, GUIManager.IGUIComponent
{

	private Action click = ()=>{};

	public Action Click
	{
		get
		{
			return click;
		}
		set
		{
			click = value;
			CheckClickAction();
		}
	}

	private void Start()
	{}

	public void SetVisible(bool visible)
	{
		gameObject.SetActive(visible);
	}

	public bool IsVisible()
	{
		return gameObject.active;
	}

	public void ClickHandle()
	{
		click();
	}

	public void SetEnable(bool enable)
	{
		GetComponent<Collider>().enabled = enable;
	}

	private void CheckClickAction()
	{
		if(click != null)
		{
			// The length counts the no-op default. So Click += handler gives 2 and enables the
			// collider, while assigning a single delegate gives 1 and disables it.
			SetEnable(click.GetInvocationList().Length > 1);
		}
	}

	public void Default()
	{
		Click = ()=>{};
		SetVisible(false);
	}
}
