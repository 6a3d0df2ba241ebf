/*
 * A pole trigger that starts Car motion in MainLogic_L0825 when another collider enters, unless
 * that collider is tagged IgnoreCollider. Differing tags attract and equal tags repel. It then
 * disables every pole collider except the one touched. Leaving any trigger stops the motion and
 * re-enables all of them.
 */
using UnityEngine;

public class TriggerScript_l0825 : MonoBehaviour
{
	public MainLogic_L0825 MainLogic;
	public Rigidbody CarRig;
	private Rigidbody goRig;

    // Update is called once per frame
    void Update()
    {
        
    }
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag != this.tag && other.tag != "IgnoreCollider")
		{
			MainLogic.Activate = true;
			MainLogic.EqualTag = false;
			DeactivateColliders(other);
		}
		
		if(other.tag == this.tag && other.tag != "IgnoreCollider")
		{
			MainLogic.Activate = true;
			MainLogic.EqualTag = true;
			DeactivateColliders(other);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		// This runs for any collider that leaves, including ones tagged IgnoreCollider.
		MainLogic.Activate = false;
		ActivateColliders();
	}
	
	void DeactivateColliders(Collider other)
	{
		for(int i = 0; i < MainLogic.ListColliders.Length; i++)
		{
			// Compares by name, so the entering collider stays enabled.
			if(MainLogic.ListColliders[i].name != other.name)
			{
				MainLogic.ListColliders[i].enabled = false;
			}
		}
	}
	
	void ActivateColliders()
	{
		for(int i = 0; i < MainLogic.ListColliders.Length; i++)
		{
			MainLogic.ListColliders[i].enabled = true;
		}
	}
}
