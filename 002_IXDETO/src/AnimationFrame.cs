using UnityEngine;

public class AnimationFrame : MonoBehaviour
{
    public string animation;
    public float time;
	// Use this for initialization
	void Start ()
	{
        // time is in seconds into the named clip. Play then starts the default clip.
        GetComponent<Animation>()[animation].time = time;
        GetComponent<Animation>().Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
