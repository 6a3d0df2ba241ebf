using UnityEngine;

public class Demo_08_04 : MonoBehaviour {
    public Transform p;
   
	// Use this for initialization
	void Start () {
        // Disables every mover under p at startup. p must be assigned.
        SetMoversEnabled(false);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void SetMoversEnabled(bool state)
    {
        foreach (Demo_rndmDir_movement s in p.GetComponentsInChildren<Demo_rndmDir_movement>())
        {
            s.enabled = state;
        }
    }
}
