/*
 * Shows InductionGO while the sibling Slider's value keeps changing, and hides it half a second
 * after the last change.
 */
using UnityEngine;
using System.Collections;

public class D11InductionCurrent : MonoBehaviour {

    public GameObject InductionGO;
    Slider Sl;
    float lastValue;
	// Use this for initialization
	void Start () {
	    Sl = GetComponent<Slider>();
        
        Sl.evenChangeValue += v =>
        {
            if (v != lastValue)
            {
                InductionGO.SetActive(true);
                // Stopping the older coroutine restarts the half-second countdown, so steady
                // dragging keeps the object visible. A repeated, unchanged value leaves the
                // running countdown alone.
                StopAllCoroutines();
                StartCoroutine(DelaySwitchOff());
            }
            lastValue=v;
        };
	}

    IEnumerator DelaySwitchOff()
    {
        yield return new WaitForSeconds(0.5f);
        InductionGO.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
