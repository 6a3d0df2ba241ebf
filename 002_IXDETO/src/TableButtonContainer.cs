using UnityEngine;

public class TableButtonContainer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Counts every child, whether active or not.
	/// </summary>
	public int GetButtonCount(){
		return transform.childCount;
	}

	public int GetVisibleButtons(){
		int count = 0;
		foreach (Transform child in transform) {
			if (child.gameObject.active) {
				count++;
			}
		}
		return count;
	}
}
