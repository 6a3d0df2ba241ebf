/*
 * Pushes a Rigidbody by a unit force in a random direction every frame, adding the Rigidbody in
 * Awake if it is missing.
 */
using UnityEngine;

public class SphericalNormalRandom : MonoBehaviour {

    private Rigidbody rb;

    void Start()
    {
        rb.velocity = Vector3.zero;
        rb.isKinematic = false;
    }

    void Awake() {
        rb = GetComponent<Rigidbody>();
        if (rb == null) rb = gameObject.AddComponent<Rigidbody>();
    }

    void LateUpdate()
    {
        rb.AddForce(Random.onUnitSphere);        
    }
   
}
