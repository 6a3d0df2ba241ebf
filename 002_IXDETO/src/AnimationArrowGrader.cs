/*
 * Moves this object's local z in 0.015 steps, with a 0.01 second wait after each step, through
 * three threshold loops that a coroutine started in Start repeats forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationArrowGrader : MonoBehaviour {
	
	void Start () {
        StartCoroutine(DownArrow());
    }
	void Update () {
	}

   /// <summary>
   /// The loops test z and move the arrow along z, each stepping it until its threshold is crossed.
   /// </summary>
   private IEnumerator DownArrow()
    {
        while (true)
        {
            while (transform.localPosition.z >= -2.2f)
            {

                transform.localPosition -= new Vector3(0, 0, 0.015f);
                yield return new WaitForSeconds(0.01f);
            }
            while (transform.localPosition.z <= -2.6f)
            {

                transform.localPosition += new Vector3(0, 0, 0.015f);
                yield return new WaitForSeconds(0.01f);
            }
            while (transform.localPosition.z >= -2.4f)
            {

                transform.localPosition -= new Vector3(0, 0, 0.015f);
                yield return new WaitForSeconds(0.01f);
            }
            // Yields once on every pass of the outer loop, so the endless loop still hands control
            // back to Unity when none of the inner loop conditions hold.
            yield return null;
        }

        }
    }
