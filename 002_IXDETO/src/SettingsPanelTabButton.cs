/*
 * Spreads the labels of a tab strip over a fixed tabWidth, in the editor as well, by giving each
 * UIStretch a negative border padding taken from the leftover width. It then sizes each
 * BoxCollider to its sprite and asks the table to reposition.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class SettingsPanelTabButton : MonoBehaviour
{

	public int tabWidth = 200;
	public UITable table;
	private int oldTabWidth;

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// oldTabWidth starts at 0, so the first Update recalculates unless tabWidth is 0; after
		// that, only changes to tabWidth trigger a recalculation.
		if (oldTabWidth == tabWidth)
			return;
		Recalculate ();
		oldTabWidth = tabWidth;
	}

	private void Recalculate ()
	{
		int curSumWidth = 0;
		UILabel[] labels = this.GetComponentsInChildren<UILabel> ();
		BoxCollider[] colliders = this.GetComponentsInChildren<BoxCollider> ();
		UISprite[] sliders = this.GetComponentsInChildren<UISprite> ();
		UIStretch[] strethes = this.GetComponentsInChildren<UIStretch> ();
		foreach (int x in labels.Select(x=>x.width)) {
			curSumWidth += x;
		}
		// After this early return, Update still stores tabWidth, so there is no retry until the
		// width changes.
		if (tabWidth < curSumWidth) {
			Debug.LogError ("Tab's width is too much short");
			return;
		}
		int remainWidth = tabWidth - curSumWidth;
		// For example, a width of 200, three labels of 40 and a table padding x of 5 give 80 / 3 -
		// 0.5 - 5 ≈ 21.17.
		float eachPadding = ((float)remainWidth) / labels.Length - 0.5f - table.padding.x;
		foreach (UIStretch stretch in strethes) {
			stretch.borderPadding = new Vector2 (-eachPadding, 0);
		}

		for (int i = 0; i < sliders.Length; i++) {
			UISprite slider = sliders [i];
			// Colliders and sprites are paired by index, in child order.
			BoxCollider collider = colliders [i];
			collider.size = new Vector3 (slider.width, slider.height, 0);
		}
		table.Reposition ();

	}
}
