/*
 * Toggles a boolean on click and keeps the UISprite showing the matching check sprite. Update
 * compares Value with the last seen value, so both clicks and direct assignments to Value trigger
 * the sprite swap and valueChange on the next Update. InitValue sets both fields, so it fires no
 * callback.
 */
using UnityEngine;

public class CheckButton : MonoBehaviour {

	private const string TRUE_SPRITE = "check_button_true";
	private const string FALSE_SPRITE = "check_button_false";

	public bool Value;
	public System.Action valueChange = ()=>{};

	private bool oldValue;

	// Use this for initialization
	void Start () {
	}

	public void InitValue(bool init) {
		Value = init;
		oldValue = init;
		UISprite sprite = GetComponent<UISprite>();
		sprite.spriteName = Value ? TRUE_SPRITE : FALSE_SPRITE;
	}
	
	// Update is called once per frame
	void Update () {
		if (oldValue != Value) {
			ValueChange();
			oldValue = Value;
		}
	}

	private void ValueChange() {
		UISprite sprite = GetComponent<UISprite>();
		sprite.spriteName = Value ? TRUE_SPRITE : FALSE_SPRITE;
		valueChange();
	}

	private void OnClick() {
		this.Value = !this.Value;
	}
}
