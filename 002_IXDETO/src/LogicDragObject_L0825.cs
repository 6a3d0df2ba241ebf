/*
 * Attached to a spawned drag object. It destroys the object beyond 50 units from Cup and clears
 * MainLogic.moveObj. Touching Cap_Collider adds a SpringJoint and turns the magnet on, and any
 * other collision turns it off and removes the joint.
 */
using UnityEngine;

public class LogicDragObject_L0825 : MonoBehaviour
{
	public GameObject Cup;
	public Logic_L0825 MainLogic;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if(Vector3.Distance(Cup.transform.position, gameObject.transform.position) > 50f)
		{
			MainLogic.moveObj = null;
			Destroy(gameObject);
		}
    }
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.name == "Cap_Collider")
		{
			gameObject.AddComponent<SpringJoint>();
			MainLogic.ActivateMagnet = true;
		}
		else
		{
			MainLogic.ActivateMagnet = false;
			Destroy(gameObject.GetComponent<SpringJoint>());
		}
	}
	
	void OnMouseUp()
	{
		
	}
}
