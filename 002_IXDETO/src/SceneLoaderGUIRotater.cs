using UnityEngine;

public class SceneLoaderGUIRotater : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		// 120 degrees per second, independent of frame rate.
		transform.Rotate(transform.forward, 120*Time.deltaTime);
	}
}
