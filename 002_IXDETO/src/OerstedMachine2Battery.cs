/*
 * Clickable battery that, when clicked, turns -10° about y eighteen times 0.05 s apart (180° in
 * about 0.9 s), then flips its polarity. Listeners get onStartChange before the turn, then
 * onChange and onEndChange after the flip; clicks during a turn are ignored.
 */
using UnityEngine;
using System;
using System.Collections;

public class OerstedMachine2Battery : MonoBehaviour
{
    private bool isPlus = true;
    public System.Action onStartChange = () => { };
    public System.Action onEndChange = () => { };

    public System.Action onChange = () => { };

    private bool isAnimating = false;

    public bool IsPlus
    {
        get { return isPlus; }
        set { isPlus = value; }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseUpAsButton()
    {
        if (!isAnimating)
            StartCoroutine("RotateAnimation");
    }

    IEnumerator RotateAnimation()
    {
        isAnimating = true;
        onStartChange();
        for (int i = 0; i < 18; i++)
        {
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + new Vector3(0, -10f, 0));
            yield return new WaitForSeconds(0.05f);
        }
        isAnimating = false;
        // Flipping before the events lets their handlers read the new IsPlus.
        isPlus = !isPlus;
        onChange();
        onEndChange();
    }

}
