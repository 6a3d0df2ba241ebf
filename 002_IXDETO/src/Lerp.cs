/*
 * Fades this renderer's material colour from startColor to endColor and back, taking one second
 * each way.
 */
using UnityEngine;

public class Lerp : MonoBehaviour {

	public Color startColor = Color.white;
	public Color endColor = Color.black;

	void Start () {
	
	}
	
	void Update () {
		gameObject.GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1f));
	}
}
