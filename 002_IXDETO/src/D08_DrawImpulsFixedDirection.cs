/*
 * Draws the part of a rigidbody object's momentum that lies along one fixed axis of the object.
 * Start clones the arrow template under this object. Each Update estimates momentum from the
 * local-position change, mass and frame time, and turns that into world space. It then projects
 * the result on the axis Cross(forward, up) and hides the arrow when the projection's size is
 * below Epsilon.
 */
using UnityEngine;
using CircuitLIbrary;
using DG.Tweening;
//рисует стрелку в строго заданном направлении, проекция 
[RequireComponent(typeof(Rigidbody))]
public class D08_DrawImpulsFixedDirection : MonoBehaviour {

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
        Vector3 impulse_glob = impulse_dif * GetComponent<Rigidbody>().mass / Time.deltaTime;
        // Cross(forward, up) is the object's negative right axis, its left. It has unit length
        // because forward and up are orthonormal.
        Vector3 projectionDir = Vector3.Cross(transform.forward,transform.up);
        // Signed length of the world momentum along that axis; a negative value points the arrow
        // toward the object's right.
        float projectionScalar = Vector3.Dot(transform.parent != null ? transform.parent.TransformDirection(impulse_glob) : impulse_glob, projectionDir);

        // Taking the absolute value keeps motion either way visible, so only near-zero projections
        // hide the arrow.
        if (Mathf.Abs(projectionScalar) < Epsilon)
        {
            localArrow.gameObject.SetActive(false);
        }
        else
        {
            localArrow.gameObject.SetActive(true);
            localArrow.SetNewPosition(transform.position, transform.position + projectionDir*projectionScalar);
        }


        lastPos = transform.localPosition;
	}
}
