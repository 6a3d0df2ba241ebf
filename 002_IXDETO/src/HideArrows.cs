/*
 * Each frame, enables the colliders and renderers of this object and its children only while its
 * forward axis points against or across the camera's forward axis. It raises EnabledChanged on
 * each switch so listeners can keep count.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideArrows : MonoBehaviour {
	List<Collider> colliders = new List<Collider>();
	List<Renderer> renderers = new List<Renderer>();
	/// <summary>
	/// Starts true, so no event fires on the first frame if the object begins visible.
	/// </summary>
	bool oldStateShow = true;
	public System.Action<bool> EnabledChanged = (b)=>{};
	// Use this for initialization
	void Start () {
		colliders.Add(GetComponent<Collider>());
		renderers.Add(GetComponent<Renderer>());
		colliders.AddRange(transform.GetComponentsInChildren<Collider>());
		renderers.AddRange(transform.GetComponentsInChildren<Renderer>());
	}
	
	// Update is called once per frame
	void Update () {
		bool state = Vector3.Dot(Camera.main.transform.forward, transform.forward) <= 0;
		if (state != oldStateShow) {
			oldStateShow = state;
			foreach (Collider collider in colliders) {
				collider.enabled = state;
			}
			foreach (Renderer renderer in renderers) {
				renderer.enabled = state;
			}
			EnabledChanged(state);
		}
		
	}
}
