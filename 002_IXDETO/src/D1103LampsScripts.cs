/*
 * Listens to a Slider and writes each new value as the "_TintColor" alpha of two materials:
 * FastMtl at once and SlowMtl half a second later, both using the RGB read from SlowMtl at start.
 */
using UnityEngine;
using System.Collections;

public class D1103LampsScripts : MonoBehaviour {

    public Slider Slider;

    public Material SlowMtl, FastMtl;

    Color _c1, _c2;

	// Use this for initialization
	void Start () {
        _c1 = SlowMtl.GetColor("_TintColor");
        // Each change starts new coroutines without stopping older ones, so several delayed
        // SlowMtl writes can be pending at once.
        Slider.evenChangeValue += value => StartCoroutine(ChangeIntencity(SlowMtl, 0.5f, value));
        Slider.evenChangeValue += value => StartCoroutine(ChangeIntencity(FastMtl, 0, value));
	}

    IEnumerator ChangeIntencity(Material mtlToSwitch, float time, float intencity)
    {
        yield return new WaitForSeconds(time);
        mtlToSwitch.SetColor("_TintColor", new Color(_c1.r, _c1.g, _c1.b, intencity));
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
