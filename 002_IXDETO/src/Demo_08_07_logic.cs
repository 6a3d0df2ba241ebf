/*
 * Gives one set of tagged objects either an ice or a fire look by swapping their material and
 * showing them, together with matching particle systems; Start collects the objects and switches
 * both effects off.
 */
using UnityEngine;

public class Demo_08_07_logic : Demo
{
   
    public string iceTag;
    GameObject[] ice;
    public ParticleSystem[] ice_partic;
    public ParticleSystem[] fire_partic;
    public Material FireMtl;
    public Material IceMtl;
    // Use this for initialization
	void Start ()
	{
        // Objects are looked up once here, so ones tagged later are not affected; each needs a
        // Renderer.
        ice = GameObject.FindGameObjectsWithTag(iceTag);
        DisableFire();
        DisableIce();
	}
    void EnableIce()
    {
        foreach (GameObject s in ice)
        {
            s.GetComponent<Renderer>().material = IceMtl;
            s.GetComponent<Renderer>().enabled = true;
        }
        SwitchParticle(true, ice_partic);
    }

    void DisableIce()
    {
        SwitchParticle(false, ice_partic);
        foreach (GameObject s in ice)
        {
            s.GetComponent<Renderer>().enabled = false;
        }
    }

    void EnableFire()
    {
        // Clearing ice first stops the ice particles before the fire material replaces the ice one
        // on the same objects.
        DisableIce();
        foreach (GameObject s in ice)
        {
            s.GetComponent<Renderer>().material = FireMtl;
            s.GetComponent<Renderer>().enabled = true;
        }
        SwitchParticle(true, fire_partic);
    }

    void DisableFire()
    {
        SwitchParticle(false, fire_partic);
    }

    void SwitchParticle(bool state, ParticleSystem[] k)
    {
        foreach (ParticleSystem s in k)
        {
            s.enableEmission = state;
        }
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
