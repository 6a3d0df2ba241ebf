/*
 * Drives a relay model. Each cleat's state change opens or closes the cover. While the cover is
 * open, button clicks toggle the button press and play the "magnetic" clip forward or in reverse.
 * EndAnimation switches the lamp over.
 */
using UnityEngine;

public class Relay : MonoBehaviour {

	public Cleat cleat1;
	public Cleat cleat2;
	public ClickOnObject button;
	public RelayLamp lamp;
	public GameObject cover;
	private bool isOpen;
	private bool buttonIsPressed;
	private float currentAnimationTime;

	/// <summary>
	/// Euler angles in degrees; open and closed differ only by 90 on x.
	/// </summary>
	private Vector3 OPEN_ROTATION = new Vector3(-90f, 180f, 180f);
	private Vector3 CLOSE_ROTATION = new Vector3(-180f, 180f, 180f);
	/// <summary>
	/// Local z of the button; pressing moves it 0.02 lower.
	/// </summary>
	private float BUTTON_Z_PRESSED = 0.25f;
	private float BUTTON_Z_UNPRESSED = 0.27f;

	void Start () {
		// Both cleats write IsOpen directly, so the last change reported wins.
		cleat1.stateChange += (bool change) => {
			cleatChange(change);
		};

		cleat2.stateChange += (bool change) => {
			cleatChange(change);
		};

		button.action+= () => {
			ClickOnButton();
		};
	}

	void Update () {
		currentAnimationTime = GetComponent<Animation>()["magnetic"].time;
	}

	void cleatChange(bool state){
		IsOpen = state;
	}

	void ClickOnButton(){
		// Clicks are ignored while the cover is closed.
		if(IsOpen)
			if (buttonIsPressed == true) {
				buttonIsPressed = !buttonIsPressed;
				button.transform.localPosition = new Vector3 (button.transform.localPosition.x, button.transform.localPosition.y, BUTTON_Z_UNPRESSED);
				PlayBackAnimation ();
			} else {
				buttonIsPressed = !buttonIsPressed;
				button.transform.localPosition = new Vector3 (button.transform.localPosition.x, button.transform.localPosition.y, BUTTON_Z_PRESSED);
				PlayTowardAnimation ();
			}
	}

	void PlayTowardAnimation(){
		GetComponent<Animation> ()["magnetic"].time = 0f;
		GetComponent<Animation> ()["magnetic"].speed = 1f;
		GetComponent<Animation> ().Play ("magnetic");
	}
	void PlayBackAnimation(){
		// Starts at 1 s with speed -1 so the clip plays backward toward 0.
		GetComponent<Animation> ()["magnetic"].time = 1f;
		GetComponent<Animation> ()["magnetic"].speed = -1f;
		GetComponent<Animation> ().Play ("magnetic");
	}

	public void StartAnimation(){

	}

	/// <summary>
	/// Each call flips the lamp, starting its fade in or out.
	/// </summary>
	public void EndAnimation(){
		if (lamp.IsSwitched)
			lamp.IsSwitched = false;
		else
			lamp.IsSwitched = true;
	}

	public bool IsOpen {
		get {
			return isOpen;
		}
		set {
			isOpen = value;

			if (isOpen) {
				cover.transform.localRotation = Quaternion.Euler(OPEN_ROTATION);
			} else {
				cover.transform.localRotation = Quaternion.Euler(CLOSE_ROTATION);
			}

			// Every set, even to the same value, turns the lamp off and releases the button.
			lamp.IsSwitched = false;
			buttonIsPressed = false;
			button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, BUTTON_Z_UNPRESSED);
		}
	}
}
