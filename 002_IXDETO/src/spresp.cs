using UnityEngine;

public class spresp : MonoBehaviour {

	public int step=10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
	
		// other must carry numbers. The label grows by step, for example 10 to 20.
		int newNum = other.GetComponent<numbers> ().GetNumber () +step;
		other.gameObject.SendMessage ("Respawn", newNum, SendMessageOptions.DontRequireReceiver);
	}
}
