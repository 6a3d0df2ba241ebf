/*
 * Draws a label callout in both edit and play mode: a three-point line arcs from Target to InfPos,
 * small sphere markers sit at both ends, and the TextMesh takes InfPos's position and rotation.
 * Positions are read as localPosition and written as local positions under this object.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(LineRenderer))]
public class LabelOverlay : MonoBehaviour
{
	//附着物体
	public Transform Target;
	public Transform InfPos;
	public TextMesh TextM;
	public float Finess = 0.5f;
	public string Text;
	public GameObject BackgroundQuad;
	private LineRenderer line;
	GameObject sp1,sp2;
	/// <summary>
	/// The two marker spheres are created once, reused on later Starts, and parented here, so they
	/// move with this object.
	/// </summary>
	void Start () {
		line = GetComponent<LineRenderer>();
		line.SetVertexCount(3);
		Transform t1 = transform.Find ("Marker1");
		Transform t2 = transform.Find ("Marker2");
		sp1 = t1 != null ? t1.gameObject : GameObject.CreatePrimitive(PrimitiveType.Sphere);
		sp2 = t2 != null ? t2.gameObject : GameObject.CreatePrimitive(PrimitiveType.Sphere);
		sp1.name = "Marker1";
		sp2.name = "Marker2";
		sp1.transform.parent = transform;
		sp2.transform.parent = transform;
		sp1.transform.localScale = new Vector3 (0.025f, 0.025f, 0.025f);
		sp2.transform.localScale = new Vector3 (0.025f, 0.025f, 0.025f);
	}

	void Update () {
		// Skipping while references are unassigned matters under ExecuteInEditMode, where Update
		// runs while fields are still being filled in.
		if (Target == null || InfPos == null || TextM == null)
			return;
		sp1.transform.localPosition = Target.localPosition;
		sp2.transform.localPosition = InfPos.localPosition;
		line.SetPosition (0, Target.localPosition);
		// The middle point is the midpoint raised by 1/Finess: Finess 0.5 lifts it 2 units, and
		// smaller values lift it higher.
		line.SetPosition (1, (Target.localPosition+InfPos.localPosition)/2+Vector3.up/Finess);
		line.SetPosition (2, InfPos.localPosition);
		TextM.transform.localRotation = InfPos.transform.localRotation;
		TextM.transform.localPosition = InfPos.transform.localPosition;
	}
}
