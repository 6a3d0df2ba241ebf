/*
 * Animates a steam-turbine demo while Execute is in effect, until Stop is called. Each frame it
 * grows the boiling and steam emission rates toward their caps. Once the steam is strong enough,
 * it speeds the turbine toward maxTurbineSpeed, and it sets the lamps' alpha from the turbine's
 * speed. Stop turns the emitters off and freezes the ramps, without resetting any rate or speed.
 */
using UnityEngine;

public class Demo_07_19_Controller : MonoBehaviour
{
    public RevolvesAroundZ turbine;
    public ParticleEmitter burnerFlame;
    public ParticleSystem pusherSteam;
    public ParticleSystem boilingWater;
    public float turbineSpeedDelta = 0.001f;
    public float maxTurbineSpeed = -1f;
    int boilderIntensiviti;
    public float maxBoilerIntersivity = 500;
    public float maxPusherSteamIntensivity = 50;

    public GameObject lamp1;
    public GameObject lamp2;

    public GameObject lamp3;

    bool IsExecuting = false;

	void MoreLampLight () {
		var col = lamp1.GetComponent<Renderer>().material.GetColor ("_TintColor");
		// The speed runs negative, so its magnitude is used; at speed -1 the lamps reach full
		// alpha. lamp1's colour is copied to all three lamps.
		col.a = Mathf.Abs (turbine.speed);
		lamp1.GetComponent<Renderer>().material.SetColor ("_TintColor", col);
		lamp2.GetComponent<Renderer>().material.SetColor ("_TintColor", col);
		lamp3.GetComponent<Renderer>().material.SetColor ("_TintColor", col);
	}
    // Use this for initialization
    void Start()
    {
		MoreLampLight ();
    }

    // Update is called once per frame
    void Update()
    {
        if (IsExecuting)
        {
            MoreTurbineSpeed();
            MoreBoilingIntesivity();
            MoreSteamEmmision();
			MoreLampLight ();
        }        
    }

    public void Execute()
    {
        IsExecuting = true;
        burnerFlame.emit = true;
        pusherSteam.enableEmission = true;
    }

    public void Stop()
    {
        IsExecuting = false;
        burnerFlame.emit = false;
        pusherSteam.enableEmission = false;
    }

    void MoreTurbineSpeed()
    {
        // With the default cap of 50, the turbine spins up once steam exceeds 10. At 0.001 per
        // frame it goes from 0 to -1 in about 1000 frames.
        if (pusherSteam.emissionRate > maxPusherSteamIntensivity / 5 && turbine.speed > maxTurbineSpeed)
        {
            turbine.speed -= turbineSpeedDelta;
        }
    }

    void MoreBoilingIntesivity()
    {
        if (boilingWater.emissionRate < maxBoilerIntersivity)
        {
            // Adds 0.3 before the 1.003 multiplier, so a rate of 0 still grows.
            boilingWater.emissionRate += 0.3f;
            boilingWater.emissionRate *= 1.003f;
        }
    }

    void MoreSteamEmmision()
    {
        if (pusherSteam.emissionRate < maxPusherSteamIntensivity)
        {
            // Growth is purely multiplicative, so a rate of 0 never rises. From 10 it takes about
            // 81 frames to pass 50.
            pusherSteam.emissionRate *= 1.02f;
        }
    }

   

}
