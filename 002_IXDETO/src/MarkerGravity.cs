/*
 * Sets global physics gravity to 9.8 along this object's down axis, at start and every frame.
 */
using UnityEngine;

public class MarkerGravity : MonoBehaviour {

	void Start () {
        Physics.gravity = transform.up.normalized * -9.8f;
    }
	
	void Update () {
        Physics.gravity = transform.up.normalized * -9.8f;
    }
}
