/*
 * Each physics step turns this object toward the main camera's rotation by a Time.deltaTime
 * fraction.
 */
using UnityEngine;

public class LerpRotation : MonoBehaviour {

    GameObject cam;

	void Start () {
       
	}
	
	void FixedUpdate () {
        transform.gameObject.transform.rotation = Quaternion.Lerp(transform.gameObject.transform.rotation, Camera.main.transform.rotation,Time.deltaTime);
    }
}
