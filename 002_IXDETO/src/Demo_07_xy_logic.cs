using UnityEngine;

public class Demo_07_xy_logic : Demo {
	public void StartScene(){
		GetComponent<Animation> ().Play ();
	}
	// Update is called once per frame
	void Update () {
		
	}
	void Start()
	{
		// Rewinds the "work2" clip to its start before stopping, so the next Play begins from
		// frame zero.
		GetComponent<Animation> ().GetComponent<Animation> () ["work2"].time = 0;
		GetComponent<Animation> ().Stop ();
	}
}
