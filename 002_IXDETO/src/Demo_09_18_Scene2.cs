/*
 * Each frame moves this object straight toward Target at Speed units per second; MoveTowards stops
 * on the target rather than overshooting, and StartScene does nothing.
 */
using UnityEngine;

public class Demo_09_18_Scene2 : MonoBehaviour {

    public float Speed;
    public Transform Target;
	
    public void StartScene() { 
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position, transform.right);
    }
    
    // Update is called once per frame
	void Update () 
    {

        
        transform.position = Vector3.MoveTowards(transform.position, Target.position, Speed * Time.deltaTime);
	}

    }
