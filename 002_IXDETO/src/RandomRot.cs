using UnityEngine;

public class RandomRot : MonoBehaviour {

	// Use this for initialization
	void Start () {
        var anim = transform.GetComponentInChildren<Animation>();
        // A random start point in the clip plus a random rotation keeps copies from moving in
        // sync. Requires a child Animation with Take 001.
        anim["Take 001"].time = Random.Range(0f, anim["Take 001"].length);
        transform.rotation = Quaternion.Euler(new Vector3(Random.Range(0f, 359), Random.Range(0f, 359), Random.Range(0f, 359)));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
