/*
 * Fills this UITable object with one label per string from a prefab, gives them all the widest
 * label's width, sizes the container widget to fit and shifts this object left to centre the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MultiToggleButtonContainer : MonoBehaviour {
	public GameObject labelPrefab;
	private List<UILabel> uiLabelsStorage;
	public UIWidget buttonContainerWidget;


	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public void InitValues(string[] values) {
		// Throws when the prefab is missing, when values is empty or when the prefab fails the
		// UILabel check.
		if(labelPrefab == null) {
			throw new Exception("Label prefab is not found");
		}

		if(values.Length == 0) {
			throw new Exception("Values is not set");
		}

		if(!OtherUtils.ComponentIsConsist<UILabel>(labelPrefab)) {
			throw new Exception("Label prefab is not correct");
		}

		uiLabelsStorage = new List<UILabel>();

		foreach(string txt in values) {
			GameObject buff = GameObject.Instantiate(labelPrefab);
			OtherUtils.AddObjectToParentWithNormalScale(buff, this.gameObject);

			UILabel buffLbl;
			OtherUtils.ComponentIsConsist<UILabel>(buff, out buffLbl);
			buffLbl.text = txt;

			uiLabelsStorage.Add(buffLbl);
		}

		int[] widths = uiLabelsStorage.Select(uiLabel => uiLabel.width).ToArray();

		int maxWidth = Mathf.Max(widths);

		foreach(UILabel lbl in uiLabelsStorage) {
			lbl.overflowMethod = UILabel.Overflow.ClampContent;
			lbl.width = maxWidth;
		}

		UITable table = this.GetComponent<UITable>();
		table.Reposition();

		buttonContainerWidget.width = maxWidth * uiLabelsStorage.Count;
		buttonContainerWidget.height = 20;

		// With three labels of width 40 the container is 120 wide and x is 60 - 20 = 40, so this
		// object moves to -40.
		float x = buttonContainerWidget.width / 2 - maxWidth / 2;
		this.transform.localPosition = new Vector3(-x, 0, 0);
	}
}
