using UnityEngine;

public class EmitParticle : MonoBehaviour {

    public ParticleSystem ps;

    /// <summary>
    /// Emits count particles at once, apart from the system's own emission rate.
    /// </summary>
    public void Emit(int count)
    {
        ps.Emit(count);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
