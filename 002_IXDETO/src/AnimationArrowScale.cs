/*
 * Runs an endless coroutine, started in Start, that nudges the arrowScale object's local position,
 * and in places this object's own position, by 0.005 per step with a 0.01 second wait after each
 * step.
 */
using System.Collections;
using UnityEngine;

public class AnimationArrowScale : MonoBehaviour {

    /// <summary>
    /// Must be assigned in the inspector, because the coroutine reads this object's scale and moves
    /// its position from the first step.
    /// </summary>
    public GameObject arrowScale;
	
	/// <summary>
	/// Starts the arrow animation coroutine.
	/// </summary>
	void Start () {
        StartCoroutine(DownArrow());
	}
	
	void Update () {
		
	}

    private IEnumerator DownArrow()
    {
        while (true)
        {
            while (arrowScale.transform.localScale.y <= 0.8f)
            {
                arrowScale.transform.localPosition += new Vector3(0, 0.005f, 0);
                yield return new WaitForSeconds(0.01f);
            }
            while (arrowScale.transform.localScale.x <= 3.55f)
            {
                arrowScale.transform.localPosition += new Vector3(0.005f, 0, 0);
                yield return new WaitForSeconds(0.01f);
            }
            // This loop tests arrowScale's z scale but steps this object's own local z.
            while (arrowScale.transform.localScale.z <= 3.55f)
            {
                transform.localPosition += new Vector3(0, 0, 0.005f);
                yield return new WaitForSeconds(0.01f);
            }

            while (transform.localPosition.y >= 0.6f)
            {
                arrowScale.transform.localPosition -= new Vector3(0, 0.005f, 0);
                yield return new WaitForSeconds(0.01f);
            }
            while (transform.localPosition.y >= 0.11f)
            {
                arrowScale.transform.localPosition -= new Vector3(0.005f, 0, 0);
                yield return new WaitForSeconds(0.01f);
            }
            while (transform.localPosition.y >= 0.11f)
            {
                arrowScale.transform.localPosition -= new Vector3(0, 0, 0.005f);
                // The last loop moves both arrowScale and this object back along z by the same
                // 0.005 per step.
                transform.localPosition -= new Vector3(0, 0, 0.005f);
                yield return new WaitForSeconds(0.01f);
            }

        }
    }
}
