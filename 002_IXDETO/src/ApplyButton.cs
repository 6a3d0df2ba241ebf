/*
 * Every frame, mirrors whether the settings panel reports changes into Enable. Setting Enable
 * recolours the child label, keeps the child sprite fully opaque, and turns the BoxCollider on or
 * off.
 */
using UnityEngine;

public class ApplyButton : MonoBehaviour {
	
	public Color EnableFontColor;
	public Color DisableFontColor;

	bool enable = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Compares before assigning so that the setter runs only when the state actually flips.
		// The setter does component lookups and deactivates and reactivates the object.
		if (GUIManager.Instance.SettingsPanel.PanelsIsChanged() != Enable)
						Enable = GUIManager.Instance.SettingsPanel.PanelsIsChanged();
	}


	public bool Enable {
				get {
						return enable;
				}
				set
				{

			enable = value;
			var label  = this.GetComponentInChildren<UILabel>();
			var sprite = this.GetComponentInChildren<UISprite>();
			var boxCollider = this.GetComponent<BoxCollider> ();

						if (enable) 
						{
								sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1f);
								label.color = EnableFontColor;


						} else {
								sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1f);
								label.color = DisableFontColor;
						}
						boxCollider.enabled = enable;
			// Deactivating and then reactivating the GameObject runs Unity's OnDisable and
			// OnEnable on it and on its active children.
			this.gameObject.SetActive(false);
			this.gameObject.SetActive(true);
				}

	}
}
