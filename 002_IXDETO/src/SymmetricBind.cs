/*
 * Each frame mirrors Target through SymmetryPoint: with the point at the origin, a target at
 * (1,2,0) gives (−1,−2,0).
 */
using UnityEngine;

public class SymmetricBind : MonoBehaviour {

	public Transform SymmetryPoint;
	public Transform Target;

    void Start ()
	{
	}
	
	void Update ()
	{
		var distance = Target.position - SymmetryPoint.position;
		transform.position = SymmetryPoint.position - distance;
    }
}
