/*
 * Saves CamManager.DepthScale at Start, forces it to ScaleFactor in every LateUpdate, and restores
 * the saved value when this object is destroyed.
 */
using UnityEngine;

public class SetScaleFactor : MonoBehaviour {

	float DefaultScaleFactor;
	public float ScaleFactor = 1f;

	void Start() {

		DefaultScaleFactor = CamManager.DepthScale;

	}

	void OnDestroy() {
		CamManager.DepthScale = DefaultScaleFactor;
	}

	void LateUpdate() {
		CamManager.DepthScale = ScaleFactor;
	}
}
