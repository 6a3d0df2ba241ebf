/*
 * Each frame sets the material's "_TintColor" alpha to a PingPong of time, rising from 0 to 1 and
 * back every two seconds, while keeping the starting RGB.
 */
using UnityEngine;

public class L0703_PulseColor : MonoBehaviour {

	private Color s;
	void Start () {
		s = GetComponent<Renderer>().material.GetColor("_TintColor");
	}
	void Update () {
		GetComponent<Renderer>().material.SetColor("_TintColor", new Color(s.r, s.g, s.b, Mathf.PingPong(Time.time, 1)));
	}
}
