/*
 * Destroys whatever object enters this object's trigger collider.
 */
using UnityEngine;

public class Demo_09_18_EnviromentControll : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Destroy ((other.gameObject));
	}
}
