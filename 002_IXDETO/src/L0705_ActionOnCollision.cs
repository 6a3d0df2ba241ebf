/*
 * Calls the assigned action with the matching object when a collision or trigger contact involves
 * one of targetObjects; L0705_SpaunObject plugs its spawn method in here.
 */
using UnityEngine;


public class L0705_ActionOnCollision : MonoBehaviour
{
	public delegate void Action(GameObject targetObj);
	
	public Action action;
	public Transform[] targetObjects;

	void Start () {
	
	}

	void OnCollisionEnter (Collision collision)
	{
		foreach (var targetObject in targetObjects) {
            
			if(targetObject.gameObject == collision.gameObject)

			{
				Debug.Log("OnCollis");
                // An exception from the call, including one from an unset action, is swallowed and
                // the loop tries later entries; a successful call stops at the first match.
                try
                {
                    action(targetObject.gameObject);
                    break;
                }
                catch
                {

                }
            }
		}
	}

	void OnTriggerEnter (Collider other)
	{
		foreach (var targetObject in targetObjects) {
            if (targetObject.gameObject == other.gameObject)
            {
                try
                {
                    Debug.Log("OnTrig" + this.gameObject.name);
                    action(targetObject.gameObject);
                    break;
                }
                catch
                {
                    
                }
            }
						    
        }
	}

	void Update () {
	
	}
}
