/*
 * Timer for an electron that has finished its path: two seconds after Start it reports itself
 * through OnDie, then destroys its GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaygroundConnectionAnimatorItem : MonoBehaviour
{
    public Action<GameObject> OnDie;

	void Start () {
        StartCoroutine(Die());	
	}

	void Update () {
	
	}

    IEnumerator Die()
    {
        yield return new WaitForSeconds(2);
        OnDie(gameObject);
        Destroy(gameObject);
    }
}
