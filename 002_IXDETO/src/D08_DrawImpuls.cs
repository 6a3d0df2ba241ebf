/*
 * Draws a momentum arrow for a rigidbody object every frame. Start clones the ImpulseArrow
 * template and parents the copy to this object. Update estimates momentum as mass times the
 * frame's local-position change divided by frame time. It hides the arrow below Epsilon, or else
 * draws it from the object along that vector turned into world space through the parent.
 */
using UnityEngine;
using CircuitLIbrary;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody))]
public class D08_DrawImpuls : MonoBehaviour {

    public ArrowSetPosition ImpulseArrow;
    private Rigidbody rb;
    private Vector3 lastPos;
    private Vector3 speedDirection;
    private ArrowSetPosition localArrow;
    private float Epsilon = 0.05f;

    // Use this for initialization
    void Start(){
        localArrow = Instantiate(ImpulseArrow.gameObject).GetComponent<ArrowSetPosition>();
        localArrow.SetNewPosition(Vector3.zero,Vector3.up);
        localArrow.transform.parent = transform;
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 impulse_dif = transform.localPosition - lastPos; 
        // Momentum is measured in parent space; e.g. mass 2 moving 0.01 units in a 0.02 s frame
        // gives 2*0.01/0.02 = 1. On the first frame lastPos is still zero, so the whole local
        // position counts as displacement.
        Vector3 impulse_glob = impulse_dif * GetComponent<Rigidbody>().mass / Time.deltaTime;

        if (Mathf.Abs(impulse_glob.magnitude) < Epsilon)
        {
            localArrow.gameObject.SetActive(false);
        }
        else
        {
            localArrow.gameObject.SetActive(true);
            // The parent's TransformDirection turns the parent-space vector into world space; with
            // no parent, local and world axes coincide.
            localArrow.SetNewPosition(transform.position, transform.position + (transform.parent != null ? transform.parent.TransformDirection(impulse_glob) : impulse_glob));
        }


        // Stored after drawing so the next frame measures displacement since this one.
        lastPos = transform.localPosition;
	}
}
