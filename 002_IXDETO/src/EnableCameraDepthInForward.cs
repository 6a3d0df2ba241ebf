/*
 * At start, the camera gets a depth texture if none was requested; any mode already set is left
 * alone.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
    void Start() {
        Set();
    }
    private void Set() {
        if(GetComponent<Camera>().depthTextureMode == DepthTextureMode.None) {
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
