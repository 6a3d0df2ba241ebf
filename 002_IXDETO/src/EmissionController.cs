using UnityEngine;

public class EmissionController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Emits count particles immediately, whatever the emission settings are.
    /// </summary>
    public void Em (int count)
    {
        GetComponent<ParticleSystem>().Emit(count);
    }
}
