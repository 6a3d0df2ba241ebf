/*
 * Each frame, moves potential and kinetic energy by speed × deltaTime in the directions set by the
 * four flags, then clamps both to 0..100. Reaching a bound clears the flag that pushed toward it,
 * e.g. at speed 50, potential drains from 100 to 0 in 2 s, then potencDown turns off. Setting both
 * flags of one pair cancels out.
 */
using UnityEngine;

public class Energy : MonoBehaviour 
{
	public float _EnergyPotencial;
	public float _EnergyKinetic;
	public int speed;
    public bool potencUp, potencDown, kinetUp, kinetDown;
	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	
	void Update () 
	{

		if (potencUp) 
		{
			_EnergyPotencial += speed * Time.deltaTime;
		}
		if (potencDown) 
		{
			_EnergyPotencial -= speed * Time.deltaTime;
		}
		
		if (kinetUp) 
		{
			_EnergyKinetic += speed * Time.deltaTime;
		}
		if (kinetDown) 
		{
			_EnergyKinetic -= speed * Time.deltaTime;
		}



		// Only the flag heading into the bound is cleared; the opposite one is left as set.
		if (_EnergyKinetic >= 100) 
		{
			_EnergyKinetic = 100;
			kinetUp = false;
		}
		if (_EnergyKinetic <= 0) 
		{
			_EnergyKinetic = 0;
			kinetDown = false;
		}

		
		if (_EnergyPotencial >= 100) 
		{
			_EnergyPotencial = 100;
			potencUp = false;
		}
		if (_EnergyPotencial <= 0) 
		{
			_EnergyPotencial = 0;
			potencDown = false;
		}
	}
}
