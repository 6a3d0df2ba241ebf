using UnityEngine;

public class MultiToggleButton : MonoBehaviour {
	public MultiToggle multiToggle;
	// Use this for initialization
	void Start() {
      
	}
    
	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// NGUI sends OnClick; the owning MultiToggle is set when MultiToggle.Init creates the button.
	/// </summary>
	void OnClick() {
		if(multiToggle != null) {
			multiToggle.ClickOnButton(this);
		}
	}
}
