/*
 * On trigger entry, resets the Energy of colliders tagged "object" to zero with all four flags
 * cleared, and for colliders named "Utka" or "Utochka(Clone)" clears gotov, stops "pusk" on
 * strelka1's Animator, hides its second child's mesh and clears pokFt on Prujina.
 */
using UnityEngine;

public class triger : MonoBehaviour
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
            other.GetComponent<Energy>().potencDown = false;
            other.GetComponent<Energy>().kinetUp = false;
            other.GetComponent<Energy>().kinetDown = false;
            other.GetComponent<Energy>()._EnergyKinetic = 0;
            other.GetComponent<Energy>()._EnergyPotencial = 0;
        }
       
        // This check runs independently of the tag check, so one collider can match both.
        if (other.name == "Utka" || other.name == "Utochka(Clone)" ) {
            other.GetComponent<Click>().gotov= false;  
            GameObject.Find("strelka1").GetComponent<Animator>().SetBool("pusk", false);
            GameObject.Find("strelka1").transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
            GameObject.Find("Prujina").GetComponent<BlendShapesAndAnimCol>().pokFt = false;
        }
        
     
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
