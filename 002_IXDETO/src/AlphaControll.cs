/*
 * Fades the renderer's material "_Color" alpha down from StartAlpha toward EndAlpha, by
 * TransitionStep each frame, starting Delay seconds after Call. Start must run first, because it
 * caches the material and the starting RGB that every frame reuses.
 */
using UnityEngine;
using System.Collections;

public class AlphaControll : MonoBehaviour {

    Color _startC;
    Material _mtl;
    [Range(0, 1)]
    public float StartAlpha=1;
    [Range(0, 1)]
    public float EndAlpha=0.1f;
    public float Delay = 1;
    public float TransitionStep=0.01f;
	// Use this for initialization
	void Start () {
	    _mtl=GetComponent<Renderer>().material;
        _startC=_mtl.GetColor("_Color");
	}

    public void Call()
    {
        Invoke("Begin", Delay);
    }
    void Begin()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        float f = StartAlpha;
        // Each frame writes f and then lowers it, so with the defaults of 1, 0.1 and 0.01 about 91
        // alpha values are shown before f falls below EndAlpha.
        while (f >= EndAlpha)
        {
            _mtl.SetColor("_Color", new Color(_startC.r, _startC.g, _startC.b, f));
            yield return null;
            f -= TransitionStep;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
