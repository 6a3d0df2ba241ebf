/*
 * Starts the falling stage when the object is clicked or when click is set by PM_Script_D0721.
 * While gotov is true, the trigger fires the "kleshnya" and "strelka1" animators and flips this
 * object's gravity and box collider. It also sets its Energy to potential 100 draining and kinetic
 * 0 filling. ek and ep copy those energies each frame so GUI_logic can draw bars from them.
 */
using UnityEngine;

public class Click : MonoBehaviour 
{
	public bool gotov = true;	
	public GUISkin  skin;
	public GUISkin skin2;
	public float ek, ep;
	public bool click;

	
	void Start () 
	{

		
	}


	void OnMouseDown () 
	{
		if (gotov)
        {
            GameObject.Find("kleshnya").GetComponent<Animator>().SetBool("srabotaet", true);
            GameObject.Find("strelka1").GetComponent<Animator>().SetBool("pusk", true);
            
            // These are toggles, and gotov is never cleared here, so a second trigger flips
            // gravity and the collider back.
            gameObject.GetComponent<Rigidbody>().useGravity = !gameObject.GetComponent<Rigidbody>().useGravity;
            gameObject.GetComponent<BoxCollider>().enabled = !gameObject.GetComponent<BoxCollider>().enabled;
			gameObject.GetComponent<Energy> ()._EnergyPotencial = 100;
			gameObject.GetComponent<Energy> ().potencDown = true;
			gameObject.GetComponent<Energy> ()._EnergyKinetic = 0;
			gameObject.GetComponent<Energy> ().kinetUp = true;
		}
	}

	
	void Update () 
	{
        if (click)
        {
		   if (gotov)
            {
                GameObject.Find("kleshnya").GetComponent<Animator>().SetBool("srabotaet", true);
                GameObject.Find("strelka1").GetComponent<Animator>().SetBool("pusk", true);
                
                gameObject.GetComponent<Rigidbody>().useGravity = !gameObject.GetComponent<Rigidbody>().useGravity;
                gameObject.GetComponent<BoxCollider>().enabled = !gameObject.GetComponent<BoxCollider>().enabled;
                gameObject.GetComponent<Energy>()._EnergyPotencial = 100;
                gameObject.GetComponent<Energy>().potencDown = true;
                gameObject.GetComponent<Energy>()._EnergyKinetic = 0;
                gameObject.GetComponent<Energy>().kinetUp = true;
            }
            // Cleared whether or not gotov allowed the action, so a request is consumed once.
            click = false;
        }
        
		ep = transform.GetComponent<Energy> ()._EnergyPotencial;
		ek = transform.GetComponent<Energy> ()._EnergyKinetic;
	}
}
