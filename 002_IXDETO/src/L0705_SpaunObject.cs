/*
 * Spawns a dynamic copy of a listed object that touches this spawn point and tracks the copies, so
 * GetMass can sum their Rigidbody masses and ClearList can destroy them together. Start plugs the
 * spawn method into the sibling L0705_ActionOnCollision.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class L0705_SpaunObject : MonoBehaviour
{
	private List<GameObject> spauned = new List<GameObject>();

	void SpaunGameObject (GameObject gameObj)
	{
		GameObject go = (GameObject)Instantiate(gameObj, this.gameObject.transform.position, gameObj.transform.rotation);
		// The copy appears at this point with the original's rotation, under this point's parent.
		go.transform.parent = this.gameObject.transform.parent;
		Destroy (go.GetComponent<MarkerObject> ());
		go.GetComponent<Rigidbody>().isKinematic = false;

		spauned.Add (go);
	}

	public float GetMass ()
	{
		float res = 0;
		foreach (var gameObject in spauned) {
			res += gameObject.GetComponent<Rigidbody>().mass;
		}
		return res;
	}

    public void ClearList()
    {
        foreach (var gameObject in spauned)
        {
            Destroy(gameObject);
        }
        spauned.Clear();
    }
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<L0705_ActionOnCollision>().action = SpaunGameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
