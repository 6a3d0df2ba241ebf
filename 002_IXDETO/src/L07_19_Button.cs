/*
 * Forwards a mouse release on this object to the controller's button handling.
 */
using UnityEngine;

public class L07_19_Button : MonoBehaviour
{
	public L07_19_Controller controller;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
	}

	private void OnMouseUp()
	{
		this.controller.ClickOnButton();
	}
}
