/*
 * Each physics step, while this object is within 1 unit of S_dot, connects moveObj to this
 * Rigidbody through a SpringJoint, adding the joint if it is missing. Out of range, the joint is
 * kept but its connected body is cleared. moveObj is supplied by Logic_L0825.
 */
using UnityEngine;

public class Magnet_Logic : MonoBehaviour
{
	public GameObject S_dot;
	public GameObject N_dot;
	public GameObject moveObj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
		if(Vector3.Distance(S_dot.transform.position, gameObject.transform.position) < 1)
		{
			if(moveObj.GetComponent<SpringJoint>() == null)
			{
				moveObj.AddComponent<SpringJoint>();
			}
			moveObj.GetComponent<SpringJoint>().connectedBody = gameObject.GetComponent<Rigidbody>();
			Debug.Log(moveObj.GetComponent<SpringJoint>().connectedBody.name);
		}
		else
		{
			SpringJoint joint = moveObj.GetComponent<SpringJoint>();
			if(joint != null)
			{
				joint.connectedBody = null;
			}
		}
    }
}
