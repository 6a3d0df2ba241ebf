/*
 * Builds a row of equal-width label buttons, one per entry in values, centred on this object, and
 * keeps a highlight sprite over the selected one. Init clears and rebuilds the children. Each
 * button's MultiToggleButton calls back into ClickOnButton, which moves the highlight through
 * SetCurrentButton and raises valueChange. GetCurrentValue reads the selected label's text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MultiToggle : MonoBehaviour {
	public float offsetX = 5;
	public float activeBackOffset = 5;
	public GameObject toggleButtonPrefab;
	public GameObject activeBackPrefab;
	public string[] values;
	public System.Action valueChange = () => { };

	private List<GameObject> buttonsList;
	private GameObject currentButton;
	private UISprite activeBackSprite;

	// Use this for initialization
	void Start() {
		Init();
	}

	void Update() {
	}

	[ExecuteInEditMode]
	public void Init() {
		if(buttonsList != null) {
			buttonsList.Clear();
		}

		// Each child is detached before DestroyImmediate so the child count drops and the loop
		// ends; this also removes the highlight built by an earlier Init.
		while(transform.GetChildCount() > 0) {
			GameObject obj = transform.GetChild(0).gameObject;
			obj.transform.parent = null;
            DestroyImmediate(obj);
        }

		activeBackSprite = null;
		currentButton = null;

		if(values.Length <= 0) {
			return;
		}

		buttonsList = new List<GameObject>();
    
		foreach(string val in values) {
			GameObject obj = Instantiate(Resources.Load("GUIPrefabs/MultiToggleLabel")) as GameObject;
			OtherUtils.AddObjectToParentWithNormalScale(obj, this.gameObject);

			UILabel lbl = obj.GetComponent<UILabel>();
			lbl.text = val;

			obj.GetComponent<MultiToggleButton>().multiToggle = this;
			buttonsList.Add(obj);
		}

		//Calculate widths
		List<UILabel> labels = buttonsList.Select(x => x.GetComponent<UILabel>()).ToList();
		int[] widths = labels.Select(x => x.width).ToArray();

		// Every label is widened to the widest one plus 5, so all buttons share one width.
		int maxWidth = Mathf.Max(widths) + 5;
		foreach(UILabel lbl in labels) {
			lbl.overflowMethod = UILabel.Overflow.ClampContent;
			lbl.width = maxWidth;
		}

		int count = buttonsList.Count;
		int halfCount = count / 2;

		// Positions centre the row on zero: with maxWidth 40 and offsetX 5, three buttons sit at
		// -45, 0 and 45, and two sit at -22.5 and 22.5.
		for(int i = 0; i < count; i++) {
			GameObject obj = buttonsList[i];

			float x;
			if(count % 2 == 0) {
				x = maxWidth / 2 + offsetX / 2 + ((float)maxWidth + offsetX) * (i - halfCount);
			} else {
				x = ((float)maxWidth + offsetX) * (i - halfCount);
			}

			obj.transform.localPosition = new Vector3(x, 0, 0);
		}

		UISprite backSprite = this.GetComponent<UISprite>();
		// The background spans first to last centre plus one button and one gap: 90 + 40 + 5 = 135
		// for the three-button example.
		backSprite.width = (int)(Vector3.Distance(buttonsList[0].transform.localPosition, buttonsList[count - 1].transform.localPosition) + maxWidth + offsetX);

		GameObject activeBackObject = Instantiate(Resources.Load("GUIPrefabs/MultiToggleActiveBack")) as GameObject;
		activeBackSprite = activeBackObject.GetComponent<UISprite>();
		activeBackSprite.width = (int)(maxWidth + activeBackOffset);
		OtherUtils.AddObjectToParentWithNormalScale(activeBackObject, this.gameObject);

		// Selecting the first button here also raises valueChange during Init.
		SetCurrentButton(buttonsList[0]);
	}

	/// <summary>
	/// Returns false until Init has built the highlight, and also when the button is already
	/// selected.
	/// </summary>
	public bool ClickOnButton(MultiToggleButton button) {
		if(activeBackSprite != null) {
			return SetCurrentButton(button.gameObject);
		} else {
            return false;
        }
	}

	private bool SetCurrentButton(GameObject button) {
		if(currentButton != null && currentButton == button) {
			return false;
		}

		this.activeBackSprite.gameObject.transform.localPosition = button.transform.localPosition;
		currentButton = button;
		valueChange();

		return true;
	}

	public string GetCurrentValue() {
		if(currentButton != null) {
			return currentButton.GetComponent<UILabel>().text;
		}
		return string.Empty;
	}
}
