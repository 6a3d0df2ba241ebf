/*
 * Places this object each frame at the point reflection of reflectObject through a weighted centre
 * of three arrows, and writes distance labels for the arrows and for itself.
 */
using UnityEngine;

public class ReflectionStageTwo : MonoBehaviour {

	public Transform reflectObject;

	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject BackArrow;
	public GameObject CentralDot;

	Vector3 posObject;

	public TextMesh LeftText, RightText, BackText, RezultText;

	float dist;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		posObject = (LeftArrow.transform.position + RightArrow.transform.position)/2;
		// This is not the mean of three: the back arrow weighs 1/2 and the left and right arrows
		// 1/4 each. With L = (0,0,0), R = (4,0,0) and B = (0,4,0), the centre is (1,2,0).
		posObject = (BackArrow.transform.position + posObject)/2;

		// Gives 2P - R, the mirror image of reflectObject through the centre.
		this.transform.position = posObject + (posObject - reflectObject.transform.position).normalized * Vector3.Distance(reflectObject.transform.position, posObject);
		LeftText.text = "F1=" + System.Math.Round(Vector3.Distance(LeftArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		RightText.text = "F2="+ System.Math.Round(Vector3.Distance(RightArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		BackText.text = "F3="+ System.Math.Round(Vector3.Distance(BackArrow.transform.position, CentralDot.transform.position), 2) + " Н";;
		RezultText.text = "R="+ System.Math.Round(Vector3.Distance(this.transform.position, CentralDot.transform.position)/2.5f, 2) + " Н";
	}
}
