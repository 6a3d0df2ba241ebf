using UnityEngine;

public class ClickOnButton : MonoBehaviour {

	public System.Action OnClick = ()=>{};

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// NGUI calls OnPress on press and release; firing on release makes one click per press.
	/// </summary>
	private void OnPress(bool pressed) {
		if (!pressed) {
			OnClick();
		}
	}
}
