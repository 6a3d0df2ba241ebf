/*
 * Turns a core into a fission burst: each physics step it checks a sphere around itself, and once
 * more than one collider is inside, it spawns two large Ur-material fragments and two small
 * neutron-material spheres flying outward, then destroys itself and the second collider's object.
 */
using UnityEngine;

public class Demo_09_18_Core : MonoBehaviour 
{
    public float radius = 0.5f;
	public float energy=2f;
    public Transform worldObject;
    public Material standart;
    public Material Ur;
    public Material neutron;
	/// <summary>
	/// Scratch direction shared by both spawn loops; each iteration overwrites all three
	/// components.
	/// </summary>
	Vector3 randomDirection;
	// Use this for initialization

	void Start () 
    {
        GetComponent<Renderer>().material = standart;
	}

    void OnDrawGizmos() {
        Gizmos.DrawWireSphere(transform.position, radius);
    }

	// Update is called once per frame
	void FixedUpdate () 
    {
		Collider[] colliders =Physics.OverlapSphere(transform.position, radius);
        
        // A count above one is taken as a hit, and colliders[1] is destroyed along with this core.
        if (colliders.Length > 1) 
        {
            DivideCore();

            Destroy(gameObject);
            Destroy(colliders[1].gameObject);
        }
	}
	void DivideCore()
	{
		// Fragment size and spawn offset: radius 0.5 gives about 0.785, so fragments are 0.785
		// wide and start about 0.785 from the centre, while the neutron spheres are a quarter of
		// that, about 0.196.
		float scale = radius * Mathf.PI / 2f;

        
		for(int i=0; i<2;i++)
		{
			randomDirection.x=Random.Range(-1f,1f);
			randomDirection.y=Random.Range(-1f,1f);
			randomDirection.z=Random.Range(-1f,1f);
			randomDirection=randomDirection.normalized;
			GameObject mu=GameObject.CreatePrimitive(PrimitiveType.Sphere);
			mu.transform.position=transform.position+randomDirection*(scale);
			mu.AddComponent<Rigidbody>();
			// With gravity off, fragments drift only along their impulse.
			mu.GetComponent<Rigidbody>().useGravity=false;
			mu.transform.localScale=new Vector3(scale,scale,scale);
			mu.GetComponent<Rigidbody>().AddForce(randomDirection*energy,ForceMode.Impulse);
			mu.GetComponent<Renderer>().material=Ur;
			mu.transform.parent=worldObject;
			mu.name="sss";
		}

        for (int i = 0; i < 2; i++)
		{
			randomDirection.x=Random.Range(-1f,1f);
			randomDirection.y=Random.Range(-1f,1f);
			randomDirection.z=Random.Range(-1f,1f);
			
			GameObject mu = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			mu.transform.position=transform.position+randomDirection*(scale);
            mu.AddComponent<Rigidbody>();
			mu.GetComponent<Rigidbody>().useGravity=false;
            mu.GetComponent<Renderer>().material = neutron;
			mu.transform.localScale=new Vector3(scale/4f,scale/4f,scale/4f);
			mu.GetComponent<Rigidbody>().AddForce(randomDirection*energy,ForceMode.Impulse);
			mu.transform.parent=worldObject;
			mu.name="ggg";
		}
    }
}
