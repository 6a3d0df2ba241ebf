/*
 * Draws an unfiltered momentum arrow for a rigidbody object. Start clones and parents the
 * ImpulseArrow template. Every Update points the arrow from the object along mass times frame
 * displacement over frame time, turned into world space through the parent. With no threshold the
 * arrow stays active at rest, where its length becomes zero.
 */
using UnityEngine;
using CircuitLIbrary;
using DG.Tweening;

[RequireComponent(typeof(Rigidbody))]
public class D08_DrawInpuls : MonoBehaviour {
    public ArrowSetPosition ImpulseArrow;
    private Rigidbody rb;
    private Vector3 lastPos;
    private Vector3 speedDirection;
    private ArrowSetPosition localArrow;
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

        localArrow.SetNewPosition(transform.position, transform.position + (transform.parent != null ? transform.parent.TransformDirection(impulse_glob) : impulse_glob));

        // Kept in local space to match the subtraction at the top of Update.
        lastPos = transform.localPosition;
	}
}
