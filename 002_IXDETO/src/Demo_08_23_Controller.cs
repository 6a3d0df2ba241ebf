/*
 * Keeps the emission of two particle systems in step with the firstEnable and secondEnable flags,
 * checked every frame, and plays the animation on animatedObject when Begin is called.
 */
using UnityEngine;
public class Demo_08_23_Controller : MonoBehaviour {

    public GameObject animatedObject;

    public ParticleSystem firstSystem;
    public bool firstEnable = false;

    public ParticleSystem secondSystem;
    public bool secondEnable;

    void Update()
    {
        UpdateParticleSystem(firstSystem, firstEnable);
        UpdateParticleSystem(secondSystem, secondEnable);
    }

    public void Begin()
    {
        animatedObject.GetComponent<Animation>().Play();
    }

    void UpdateParticleSystem(ParticleSystem system, bool enable)
    {
        // Acting only on a mismatch means Play or Stop runs once per flag change, not every frame.
        if (system.enableEmission != enable)
        {
            system.enableEmission = enable;
            if (enable)
                system.Play();
            else
                system.Stop();
        }
    }

}
