/*
 * A marker dragged along local x whose release position is snapped to a hole index from 1 to 6,
 * stored in ArrowValue. While the lever is enabled, dragging follows the mouse ray hit in the
 * parent's space. Update clamps x every frame between the first and last hole times Sign.
 * OnMouseUp classifies |x| and fires onMouseUp.
 */
using UnityEngine;
using System;


public class LineageArrow : MonoBehaviour 
{
	public FirstClassLever lever;

	public int ArrowValue;

	public Action onMouseUp = delegate() {
	};

	/// <summary>
	/// Sets the side: with -1 the clamp range becomes [-0.435, -0.073].
	/// </summary>
	public float Sign;

	private float[] arrayDotHole;

	void Start()
	{
		// The hole offsets are filled here, so Update and OnMouseUp depend on Start having run
		// first.
		arrayDotHole = new float[]{0.073f, 0.146f, 0.219f, 0.292f, 0.365f, 0.435f}; 
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		float min = arrayDotHole[0] * Sign;
		float max = arrayDotHole[5] * Sign;
		pos.x = Mathf.Clamp(pos.x, Mathf.Min(min, max), Mathf.Max(min, max));
		transform.localPosition = pos;
		
	}

	void OnMouseDrag()
	{
		if (!lever.IsEnable) {
			return;
		}

		RaycastHit hit;
		hit = new RaycastHit();
		Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(mouseRay, out hit)) {
			transform.localPosition = new Vector3(transform.parent.InverseTransformPoint(hit.point).x, transform.localPosition.y, transform.localPosition.z);
		}
	}

	void OnMouseUp()
	{
		if (!lever.IsEnable) {
			return;
		}

		float abs = Mathf.Abs(transform.localPosition.x);
		ArrowValue = 0;
		// The tests run in order, and a later match wins at a shared boundary: |x| of exactly
		// 0.146 gives 3, not 2. From 0.365 up to 10 gives 6, and anything above 10 stays 0.
		if (abs >= 0f && abs <= arrayDotHole[0]) {
			ArrowValue = 1;
		}
		if (abs >= arrayDotHole[0] && abs <= arrayDotHole[1]) {
			ArrowValue = 2;
		}
		if (abs >= arrayDotHole[1] && abs <= arrayDotHole[2]) {
			ArrowValue = 3;
		}
		if (abs >= arrayDotHole[2] && abs <= arrayDotHole[3]) {
			ArrowValue = 4;
		}
		if (abs >= arrayDotHole[3] && abs <= arrayDotHole[4]) {
			ArrowValue = 5;
		}
		if (abs >= arrayDotHole[4] && abs <= 10f) {
			ArrowValue = 6;
		}
		onMouseUp ();
	}

	private bool CheckIfPositionBetweenHoles(int numberOne, int numberTwo, float valueToCheck)
	{
		return valueToCheck >= arrayDotHole [numberOne] && valueToCheck <= arrayDotHole [numberTwo];
	}
}
