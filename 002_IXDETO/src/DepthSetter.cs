using UnityEngine;

public class DepthSetter : MonoBehaviour {
	public UIWidget widget;
	public int depth;

	void Start () {
		// Applied once at start; later changes to depth are not pushed to the widget.
		widget.depth = depth;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
