/*
 * Spins newBuravchik around this object's forward axis at 25 degrees per second, one way for state
 * 0 and the other way otherwise. Clicking newBuravchik shows or hides the magnetic field and
 * cilinder together. ClickOnEnter flips state and re-aims both arrows and the field to match.
 */
using UnityEngine;

public class BuravchikRuleController : MonoBehaviour {

	public GameObject newBuravchik;
	public GameObject magneticField;
	public GameObject cilinder;
	public GameObject arrow;
	public GameObject arrow2;
	private bool fieldIsShow = false;

	/// <summary>
	/// ClickOnEnter only switches between 0 and 1; any other value spins the negative way and is
	/// never changed.
	/// </summary>
	public int state;
	// Use this for initialization
	void Start () {
		ClickOnObject clickOnBuravchik = newBuravchik.GetComponent<ClickOnObject> ();
		clickOnBuravchik.action += () => {
									ClickOnBuravchik();
		};
	}
	
	// Update is called once per frame
	void Update () {
		if(state == 0)
		newBuravchik.transform.RotateAround (transform.position, transform.forward, Time.deltaTime * 25);
		else
		newBuravchik.transform.RotateAround (transform.position, transform.forward, -Time.deltaTime * 25);
	}

	void ClickOnBuravchik() {
		fieldIsShow = !fieldIsShow;
		magneticField.SetActive (fieldIsShow);
		cilinder.SetActive (fieldIsShow);
	}

	public void ClickOnEnter(){
		Debug.Log ("ClickOnEnter");
		if(state == 0){
			state = 1;
			arrow.transform.localRotation = Quaternion.Euler(90,90,0);
			magneticField.transform.localRotation = Quaternion.Euler(0,0,180);
			arrow2.transform.localRotation = Quaternion.Euler(90,0,0);
		}
		else if(state == 1){
			state = 0;
			arrow.transform.localRotation = Quaternion.Euler(270,90,0);
			magneticField.transform.localRotation = Quaternion.Euler(0,0,0);
			arrow2.transform.localRotation = Quaternion.Euler(270,0,0);
		}
	}
}
