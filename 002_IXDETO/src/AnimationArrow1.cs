/*
 * Bobs this object's local y endlessly between about 1 and 1.2, moving 0.015 per step with a 0.01
 * second wait after each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationArrow1 : MonoBehaviour {
	
	void Start () {
        StartCoroutine(DownArrow());
    }
	void Update () {
	}

   private IEnumerator DownArrow()
    {
        Debug.Log("Go Animation");
        while (true)
        {
            // This loop exits just below 1, so the upward loop that follows always runs at least
            // once.
            while (transform.localPosition.y >= 1)
            {
                    transform.localPosition -= new Vector3(0, 0.015f, 0);
                yield return new WaitForSeconds(0.01f);
            }
            while (transform.localPosition.y <= 1.2f)
            {
                
                    transform.localPosition += new Vector3(0, 0.015f, 0);
                yield return new WaitForSeconds(0.01f);
            }
        }
        
    }
}
