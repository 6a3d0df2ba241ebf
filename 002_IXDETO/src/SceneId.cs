using UnityEngine;

public class SceneId : MonoBehaviour {

	public UILabel label;


	// Use this for initialization
	void Start () {
		// The scene name label appears only in debug builds; otherwise the whole object is hidden.
		if (Debug.isDebugBuild)
			label.text = Application.loadedLevelName ;
		else
			this.gameObject.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
