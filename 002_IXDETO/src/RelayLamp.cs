/*
 * Fades a material's _TintColor alpha in or out when IsSwitched changes. Start makes it fully
 * transparent. Each fade takes ten steps of 0.01 s.
 */
using UnityEngine;
using System.Collections;

public class RelayLamp : MonoBehaviour {

	public Material lightingMaterial;

	private bool isSwitched;

	void Start () {
		Color mode = lightingMaterial.GetColor ("_TintColor");
		mode.a = 0;
		lightingMaterial.SetColor ("_TintColor", mode);
	}

	void Update () {
	}

	private IEnumerator ShowLight() {
		Color mode = lightingMaterial.GetColor ("_TintColor");
		for (int i = 0; i < 10; i++){
			// Alpha goes 0, 0.1 … 0.9, then is set to exactly 1 after the loop.
			mode.a = i/10f;
			lightingMaterial.SetColor ("_TintColor", mode);
			yield return new WaitForSeconds (0.01f);
		}
		mode.a = 1f;
		lightingMaterial.SetColor ("_TintColor", mode);
		yield return new WaitForSeconds (0.01f);
	}

	private IEnumerator HideLight() {
		Color mode = lightingMaterial.GetColor ("_TintColor");
		for (int i = 10; i > 0; i--){
			mode.a = i/10f;
			lightingMaterial.SetColor ("_TintColor", mode);
			yield return new WaitForSeconds (0.01f);
		}
		mode.a = 0;
		lightingMaterial.SetColor ("_TintColor", mode);
		yield return new WaitForSeconds (0.01f);
	}

	public bool IsSwitched{
		get{ 
			return isSwitched;
		}
		set{ 
			// Setting the same value again is ignored, so no fade restarts.
			if (isSwitched != value) {
				isSwitched = value;

				if (isSwitched) {
					StartCoroutine ("ShowLight");
				} else {
					StartCoroutine ("HideLight");
				}
			}
		}

	}
}
