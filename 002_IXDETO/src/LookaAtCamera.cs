/*
 * Each frame copies the main camera's rotation, so this object faces the same way the camera does.
 */
using UnityEngine;

public class LookaAtCamera : MonoBehaviour {
	
	
	void Update () {
        transform.rotation = Camera.main.transform.rotation;
    }
}
