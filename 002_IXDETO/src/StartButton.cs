/*
 * Wraps a start button as a GUIManager component: showing it toggles its GameObject, enabling it
 * toggles its collider, and a click runs the stored click delegate.
 */
using UnityEngine;

public class StartButton : MonoBehaviour, GUIManager.IGUIComponent
{
	private System.Action click= ()=>{};
	public System.Action Click {
		get {
			return this.click;
		}
		set {
			click = value;
			// The collider is enabled only when the delegate holds more than one target, for
			// example the initial empty lambda plus one added with +=. A single lambda leaves it
			// disabled.
			CheckClickAction();
		}
	}

	void Start ()
	{
	
	}

	public void SetVisible (bool visible)
	{
		this.gameObject.SetActive (visible);
	}

	public bool IsVisible ()
	{
		return gameObject.active;
	}

	public void SetEnable (bool enable)
	{
		this.GetComponent <Collider>().enabled = enable;
	}

	public void ClickHandle (bool fromBackspace)
	{
		// A click flagged fromBackspace is ignored while the button is hidden; ClickHandleForDemo
		// skips that check.
		if (fromBackspace && !IsVisible ())
			return;
		this.click ();
	}

	public void ClickHandleForDemo ()
	{
		this.click ();
	}

	private void CheckClickAction ()
	{
		if (this.click != null)
			SetEnable (!(this.click.GetInvocationList ().Length <= 1));
	}

	public void Default ()
	{
		this.Click = () => {
		};
		SetVisible(false);
	}
}
