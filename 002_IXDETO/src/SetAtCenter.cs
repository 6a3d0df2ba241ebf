/*
 * Empty component: its Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;

public class SetAtCenter : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
