/*
 * Places this object each frame at the point reflection of reflectObject through the centre of
 * four arrows. It also writes labels giving each arrow's distance to CentralDot and this object's
 * distance to CentralDot divided by 2.5.
 */
using UnityEngine;

public class ReflectionStageThree : MonoBehaviour {

	public Transform reflectObject;

	public GameObject LeftArrow;
	public GameObject RightArrow;
	public GameObject BackArrow;
	public GameObject ForwardArrow;
	public GameObject CentralDot;

	Vector3 posObjectP1, posObjectP2, posObjectRezult;

	public TextMesh LeftText, RightText, BackText, ForwardText, RezultText;

	float dist;

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so arrows moved in Update are already at
	/// their new positions here.
	/// </summary>
	void LateUpdate () 
	{
		posObjectP1 = (LeftArrow.transform.position + RightArrow.transform.position)/2;
		posObjectP2 = (BackArrow.transform.position + ForwardArrow.transform.position)/2;

		// Averaging the two midpoints gives the plain mean of all four arrow positions.
		posObjectRezult = (posObjectP1 + posObjectP2)/2;

		// Moving from the centre P by the full distance to reflectObject R, in the direction away
		// from R, gives 2P - R. For example, P = (1,0,0) and R = (0,0,0) give (2,0,0).
		this.transform.position = posObjectRezult + (posObjectRezult - reflectObject.transform.position).normalized * Vector3.Distance(reflectObject.transform.position, posObjectRezult);
		LeftText.text = "F1=" + System.Math.Round(Vector3.Distance(LeftArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		RightText.text = "F2="+ System.Math.Round(Vector3.Distance(RightArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		BackText.text = "F3="+ System.Math.Round(Vector3.Distance(BackArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		ForwardText.text = "F4="+ System.Math.Round(Vector3.Distance(ForwardArrow.transform.position, CentralDot.transform.position), 2) + " Н";
		// Example: a distance of 5 from CentralDot shows as R=2.
		RezultText.text = "R="+ System.Math.Round(Vector3.Distance(this.transform.position, CentralDot.transform.position)/2.5f, 2) + " Н";
	}
}
