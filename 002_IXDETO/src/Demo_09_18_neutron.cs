/*
 * A neutron that homes on the nearest unclaimed atom: on Start it claims an atom within
 * SearchScale by setting its Targeted flag, then moves toward it each frame. It destroys itself on
 * arrival, when its atom has already exploded, or when no atom was free.
 */
using UnityEngine;

public class Demo_09_18_neutron : MonoBehaviour {

	public float SearchScale=2f;
	public float MovementSpeed;

	/// <summary>
	/// This has a value only after a target is claimed; Update treats null as nothing to chase.
	/// </summary>
	Vector3? targetVector;
	Collider nearedCollider;

	public void FindNearestAth()
	{
		Collider[] colliders=Physics.OverlapSphere(transform.position, SearchScale);
		if(colliders==null)
		{
			return;
		}
		nearedCollider = null;
		// Each entry is compared with the next one; the first unclaimed atom seeds the choice, and
		// a closer atom that is not yet Targeted replaces it.
		for(int i=0;i<colliders.Length-1;i++)
		{
			if(colliders[i].GetComponent<Demo_09_18_athom>()!=null && !colliders[i].GetComponent<Demo_09_18_athom>().Targeted && nearedCollider==null)
			{
				nearedCollider = colliders[i];
				continue;
			}
			if(colliders[i+1].GetComponent<Demo_09_18_athom>()!=null)
			{
				if(colliders[i+1].GetComponent<Demo_09_18_athom>().Targeted){
					continue;
				}
				if(nearedCollider==null)
				{
					nearedCollider = colliders[i+1];
					continue;
				}

				if(Vector3.Distance(transform.position, colliders[i+1].transform.position)<Vector3.Distance(transform.position, nearedCollider.transform.position))
				{
					nearedCollider = colliders[i+1];
				}
			}
		}
		if (nearedCollider == null)
		{
			Destroy(gameObject);
			return;
		}
		// Claiming the atom here keeps neutrons that start later from choosing the same atom.
		nearedCollider.GetComponent<Demo_09_18_athom>().Targeted = true;
		targetVector = nearedCollider.transform.localPosition;
	}

	// Use this for initialization
	void Start () {
		FindNearestAth();
	}
	
	// Update is called once per frame
	void Update () {
		if(targetVector==null){
			Destroy (gameObject);
			return;
		}
		if(nearedCollider.GetComponent<Demo_09_18_athom>().Exploded)
		{
			Destroy(gameObject);
		}
		// Destroy takes effect at the end of the frame, so the move below still runs this frame.
		if (Vector3.Distance (transform.position, nearedCollider.transform.position) < 0.1f)
						Destroy (gameObject);
		transform.position = Vector3.MoveTowards (transform.position, nearedCollider.transform.position, MovementSpeed * Time.deltaTime);

	}
}
