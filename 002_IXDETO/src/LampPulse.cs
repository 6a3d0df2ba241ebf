/*
 * Switch toggles LampMaterial's "_TintColor" between gray and fully transparent black and flips
 * off each time. Start calls it once, and OnDestroy leaves the shared material white.
 */
using UnityEngine;

public class LampPulse : MonoBehaviour {

    public Material LampMaterial;

    public bool off = false;

    void Start()
    {
        Switch();
    }

    public void Switch()
    {
		// With off false at start, the first Switch makes the lamp transparent and sets off to
		// true.
		if (off) {
			LampMaterial.SetColor ("_TintColor", Color.gray);
			off = !off;
		} else {
			LampMaterial.SetColor ("_TintColor", new Color (0, 0, 0, 0));
			off = !off;
		}
    }




	// Update is called once per frame
	void Update () {
	
	}
    void OnDestroy()
    {
        LampMaterial.SetColor("_TintColor", Color.white);
    }
}
