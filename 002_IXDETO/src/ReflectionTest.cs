/*
 * Places this object each frame at the mirror image of reflectObject through the midpoint of two
 * arrows, and writes distance labels for the arrows and for itself.
 */
using UnityEngine;

public class ReflectionTest : MonoBehaviour {

	public Transform reflectObject;

	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject CentralDot;

	Vector3 posObject;

	public TextMesh LeftText, RightText, RezultText;

	float dist;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		posObject = (LeftArrow.transform.position + RightArrow.transform.position)/2;

		// For example, a midpoint of (1,0,0) and reflectObject at (0,0,0) put this object at
		// (2,0,0).
		this.transform.position = posObject + (posObject - reflectObject.transform.position).normalized * Vector3.Distance(reflectObject.transform.position, posObject);
		LeftText.text = "F1=" + System.Math.Round(Vector3.Distance(LeftArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		RightText.text = "F2="+ System.Math.Round(Vector3.Distance(RightArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		RezultText.text = "R="+ System.Math.Round(Vector3.Distance(this.transform.position, CentralDot.transform.position)/2.5f, 2) + " Н";
	}
}
