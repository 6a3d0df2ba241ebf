/*
 * At start, adds three point lights as children of this object. Two sit at the upper corners of
 * the main camera's far clip plane with intensity 0.6, and one sits at the upper-left corner of
 * the near plane with intensity 0.8; the corners come from OtherUtils.
 */
using UnityEngine;

public class DirectionalLightToPoint : MonoBehaviour {
	
	void Start () {
		CreateLights ();
	}
	
	void Update () {
	
	}

	void CreateLights() {
		OtherUtils.ClipPlanePoints points =  OtherUtils.CameraClipPlanePoints (Camera.main, Camera.main.farClipPlane);
		CreateLightFromPoint (points.UpperLeft, 0.6f);
		CreateLightFromPoint (points.UpperRight, 0.6f);

		OtherUtils.ClipPlanePoints nearPoints =  OtherUtils.CameraClipPlanePoints (Camera.main, Camera.main.nearClipPlane);
		CreateLightFromPoint (nearPoints.UpperLeft, 0.8f);
	}

	void CreateLightFromPoint(Vector3 p, float intensivity) {
		GameObject lightGameObject = new GameObject("The Light");
		Light lightComp = lightGameObject.AddComponent<Light>();
		lightComp.type = LightType.Point;
		lightComp.intensity = intensivity;
		lightGameObject.transform.position = p;
		lightGameObject.transform.parent = this.gameObject.transform;
		Vector3 dest = Camera.main.transform.position;

		// Each light aims at a point half the far clip distance along world z from the camera, not
		// along the camera's view direction.
		Vector3 finalDest = new Vector3 (dest.x, dest.y, dest.z + Camera.main.farClipPlane/2);
		lightGameObject.transform.LookAt (finalDest);
	}
}
