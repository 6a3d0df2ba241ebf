/*
 * On trigger entry, sets the Energy of colliders tagged "object" to potential 100 and kinetic 0,
 * with potencDown and kinetUp set and the other two flags cleared.
 */
using UnityEngine;

public class trigerN : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "object")
        {
            other.GetComponent<Energy>().potencUp = false;
            other.GetComponent<Energy>().potencDown = true;
            other.GetComponent<Energy>().kinetUp = true;
            other.GetComponent<Energy>().kinetDown = false;
            other.GetComponent<Energy>()._EnergyKinetic = 0;
            other.GetComponent<Energy>()._EnergyPotencial = 100;
        }
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
