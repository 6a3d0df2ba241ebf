using UnityEngine;

public class Demo_08_05_dwater : MonoBehaviour {
    public ParticleEmitter s;
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// A lifetime of zero makes new particles vanish at once. turnon restores 0.7.
    /// </summary>
    void turnofs()
    {
        s.maxEnergy = 0.0f;
    }

    void turnon()
    {
        s.maxEnergy = 0.7f;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
