/*
 * Animates a two-position switch handle and reports its state through onSwitch. Clicks, the child
 * ClickOnObject action, Switch and SwitchIfNot all go through OnMouseUp, which starts
 * RotateAnimation unless one is already running.
 */
using UnityEngine;
using System.Collections;
using System;

public class OerstedMachine2Switcher : MonoBehaviour {

    private bool isSwitched = false;
    private bool isAnimating = false;

    public System.Action<bool> onSwitch = (bool _switch) => { };

    private Transform handle;

    public bool IsSwitched
    {
        get
        {
            return isSwitched;
        }
    }

    // Use this for initialization
    void Start () {
        handle = transform.GetChild(0);
        this.GetComponentInChildren<ClickOnObject>().action +=()=> { this.OnMouseUp(); };
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseUp()
    {
        if (!isAnimating)
        {
            StartCoroutine("RotateAnimation");
        }
    }

    public void Switch()
    {
        OnMouseUp();
    }

    public void SwitchIfNot()
    {
        if(!isSwitched)
        {
            OnMouseUp();
        }
    }

    private IEnumerator RotateAnimation()
    {
        handle = transform.GetChild(0);
        isAnimating = true;
        float delta = -5f;
        // Turning off rotates the other way and raises onSwitch(false) before the motion; turning
        // on raises onSwitch(true) only after the motion ends.
        if (isSwitched)
        {
            delta *= -1;
            onSwitch(!isSwitched);
        }
        // Eleven 5 degree steps 0.05 s apart turn the handle 55 degrees in about 0.55 s.
        for(int i = 0; i < 11; i++) {
            handle.localRotation = Quaternion.Euler(handle.localRotation.eulerAngles + new Vector3(0,delta,0));
            yield return new WaitForSeconds(0.05f);
        }
        isAnimating = false;
        isSwitched = !isSwitched;
        if (isSwitched)
        {
            onSwitch(isSwitched);
        }
        
    }
} 
