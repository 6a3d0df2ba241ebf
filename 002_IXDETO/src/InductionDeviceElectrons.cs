/*
 * Animates the current arrows along a wire. The playback speed of the Take 001 clip follows the
 * magnet's speed and turns negative while the magnet moves out. StartMoveIn and StartMoveOut show
 * the inward-pointing or outward-pointing arrow set, and magnet events fade all arrows in or out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InductionDeviceElectrons : MonoBehaviour {

    public InductionDeviceMagnet magnet;
    public GameObject[] arrowsIn;
    public GameObject[] arrowsOut;
    private List<GameObject> allArrows;
    /// <summary>
    /// Opacity step in tenths, from 0 to 10; each fade writes it as it runs, so a fade that
    /// replaces another resumes from the current alpha.
    /// </summary>
    private int colorLevel = 0;
    private float MOVE_SPEED_FACTOR = 2.5f;
    private bool isMoveIn = true;
    private float X_Factor = 1f;

	// Use this for initialization
	void Start () {
        allArrows = new List<GameObject>();
        allArrows.AddRange(arrowsIn);
        allArrows.AddRange(arrowsOut);
        magnet.onStartMoveIn += delegate
        {
            // Inactive wires ignore the event, because Unity cannot start coroutines on an
            // inactive object.
            if (!gameObject.active) return;
            // Stopping first ensures that only one fade runs at a time.
            StopAllCoroutines();
            StartCoroutine("ExpandAnimation");
        };
        magnet.onStartMoveOut += delegate
        {
            if (!gameObject.active) return;
            StopAllCoroutines();
            StartCoroutine("ExpandAnimation");
        };
        magnet.onStartStanding += delegate
        {
            if (!gameObject.active) return;
            StopAllCoroutines();
            StartCoroutine("FadeAnimation");
        };
	}
	
	// Update is called once per frame
	void Update () {
        float _speed = magnet.Speed < InductionDeviceMagnet.MAX_SPEED ? magnet.Speed : InductionDeviceMagnet.MAX_SPEED;
        // Example: a magnet speed of 0.25 at 1X gives 0.25/0.5*2.5 = 1.25, or -1.25 while moving
        // out, which plays the clip backward; clamping keeps the value within ±2.5 times X_Factor.
        float speed = _speed / InductionDeviceMagnet.MAX_SPEED * MOVE_SPEED_FACTOR * X_Factor;
        GetComponent<Animation>()["Take 001"].speed = speed;
	}

    public void StartMoveOut() {
        isMoveIn = false;
        MOVE_SPEED_FACTOR = -2.5f;
        foreach (GameObject arIn in arrowsIn)
            arIn.SetActive(false);

        foreach (GameObject arOut in arrowsOut)
            arOut.SetActive(true);
    }

    public void StartMoveIn()
    {
        isMoveIn = true;
        MOVE_SPEED_FACTOR = 2.5f;
        foreach (GameObject arIn in arrowsIn)
            arIn.SetActive(true);

        foreach (GameObject arOut in arrowsOut)
            arOut.SetActive(false);
    }

    IEnumerator FadeAnimation()
    {
        // The RGB comes from the first arrow and is applied to all arrows; alpha drops a tenth
        // every 0.01 seconds.
        Color co = allArrows[0].GetComponent<MeshRenderer>().material.color;
        for (int i = colorLevel; i >= 0; i--)
        {
            foreach (GameObject arrow in allArrows)
                arrow.GetComponent<MeshRenderer>().material.color = new Color(co.r, co.g, co.b, i / 10.0f);
            colorLevel = i;
            yield return new WaitForSeconds(.01f);
        }
    }

    IEnumerator ExpandAnimation()
    {
        Color co = allArrows[0].GetComponent<MeshRenderer>().material.color;
        
        for (int i = colorLevel; i <= 10; i++)
        {
            foreach (GameObject arrow in allArrows)
                arrow.GetComponent<MeshRenderer>().material.color = new Color(co.r, co.g, co.b, i / 10.0f);
            colorLevel = i;
            yield return new WaitForSeconds(.01f);
        }
    }

    public void Set2XSpeed() { X_Factor = 2; }

    public void Set1XSpeed() { X_Factor = 1; }

    public void Reset() {
        // allArrows is built in Start, so a Reset before Start has run does nothing.
        if (allArrows == null) return;
        colorLevel = 0;
        Color co = allArrows[0].GetComponent<MeshRenderer>().material.color;
        foreach (GameObject arrow in allArrows)
            arrow.GetComponent<MeshRenderer>().material.color = new Color(co.r, co.g, co.b, 0);
    }
}
