/*
 * Bobs the object up and down forever from one coroutine started in Start: it steps local y by
 * 0.015 every 0.01 s, sinking until below 1.93, rising until above 2.6, then settling back until
 * below 2.29 before the cycle repeats.
 */
using System.Collections;
using UnityEngine;

public class AnimationArrow : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(DownArrow());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator DownArrow()
    {
        while (true)
        {
            // The 0.015 step can carry y past each bound by up to one step, so the turning points
            // sit slightly beyond the listed values.
            while (this.transform.localPosition.y >= 1.93f)
            {
                this.transform.localPosition = this.transform.localPosition - new Vector3(0, 0.015f, 0);
                yield return new WaitForSeconds(0.01f);
            }

            while (this.transform.localPosition.y <= 2.6f)
            {
                this.transform.localPosition = this.transform.localPosition + new Vector3(0, 0.015f, 0);
                yield return new WaitForSeconds(0.01f);
            }

            while (this.transform.localPosition.y >= 2.29f)
            {
                this.transform.localPosition = this.transform.localPosition - new Vector3(0, 0.015f, 0);
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
}
