using UnityEngine;

public class playbackAnimInParent : MonoBehaviour {

	public GameObject[] target;

	/// <summary>
	/// Every entry in target must carry an Animation component. The same clip name is played on all
	/// of them.
	/// </summary>
	public void playBack(string  animation){
		foreach (GameObject item in target) {
			item.GetComponent<Animation> ().Play (animation);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
