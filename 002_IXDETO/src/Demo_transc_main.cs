/*
 * Forwards startScene and nextStage to the ObjectSwitcher's active object as an "Exec" message,
 * which is ignored if nothing receives it.
 */
using UnityEngine;

public class Demo_transc_main : Demo {
    ObjectSwitcher s;
	// Use this for initialization
	void Start () {
        s = gameObject.GetComponent<ObjectSwitcher>();
	}

    public void startScene() {
        s.GetActiveGameObject().SendMessage("Exec", SendMessageOptions.DontRequireReceiver);
    }

    public void nextStage(){
        s.GetActiveGameObject().SendMessage("Exec", SendMessageOptions.DontRequireReceiver);

    }
}
