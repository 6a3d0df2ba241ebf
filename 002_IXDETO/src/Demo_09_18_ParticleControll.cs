using UnityEngine;

public class Demo_09_18_ParticleControll : MonoBehaviour {

    public ParticleSystem[] ParticleObject;

	// Use this for initialization
	void Start () 
    {
        
	}

    /// <summary>
    /// Emits 1000 particles from every listed system at once.
    /// </summary>
    public void Call()
    {
        foreach (ParticleSystem p in ParticleObject)
        {
            p.Emit(1000);        
        }        
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The W key fires the burst by hand.
        if(Input.GetKeyDown(KeyCode.W))
        {
            Call();
        }
    }
}
