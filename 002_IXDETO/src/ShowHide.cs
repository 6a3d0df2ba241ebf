/*
 * Hides the mesh renderers of target and its active descendants at start; Show(0) hides them, any
 * other value shows them, and ShowByTag turns on those of the rope objects.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {

	public GameObject[] rope;
	public Transform target;
	// Use this for initialization

	void Start(){
		Show (0);
	}

	public void ShowByTag(){
		foreach (GameObject item in rope) {
			if (item.GetComponent<MeshRenderer> ())
				item.GetComponent<MeshRenderer> ().enabled = true;
		}
	}

	public void Show(int st){
		foreach (Transform item in target.GetComponentsInChildren<Transform>()) {
			if (item.GetComponent<MeshRenderer> ())
				item.gameObject.GetComponent<MeshRenderer> ().enabled = st == 0 ? false : true;;
		}
	}
}
