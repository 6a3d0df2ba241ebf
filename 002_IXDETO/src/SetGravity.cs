using UnityEngine;

public class SetGravity : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Unlike MarkerGravity, up is not normalized here, so a scaled transform changes the
        // gravity strength.
        Physics.gravity = this.gameObject.transform.up * -9.8f;

    }
}
