/*
 * Each frame records Vector3.up converted by this object's transform, as direction and as point,
 * forward and inverse, into public fields that show the results in the Inspector.
 */
using UnityEngine;

public class HelpShowPoss : MonoBehaviour
{
    public Vector3 upV;
    public Vector3 upLocal;
    public Vector3 dirUp;
    public Vector3 invDir;
    public Vector3 pointUp;
    public Vector3 invPUp;


	void Start () {
		
	}
	
	void Update () {
        upV = Vector3.up;
        upLocal = this.transform.up;
        dirUp = this.transform.TransformDirection(Vector3.up);
        invDir = this.transform.InverseTransformDirection(Vector3.up);
        pointUp = this.transform.TransformPoint(Vector3.up);
        invPUp = this.transform.InverseTransformPoint(Vector3.up);
	}
}
