/*
 * An atom that splits on its first trigger contact: it plays its animation and particle burst,
 * destroys the incoming object, hides its mesh and spawns two neutrons beside it. Neutrons read
 * Targeted so that two of them do not claim the same atom, and read Exploded to give up on an atom
 * that has already split.
 */
using UnityEngine;

public class Demo_09_18_athom : MonoBehaviour {
	public Demo_09_18_ParticleControll Explosion;
	public Demo_09_18_neutron NeutronPrefab;
	public MeshRenderer HideMesh;

	public bool Targeted { get; set; }
	public bool Exploded { get; set; }

	// Use this for initialization
	void Start () {
		Exploded = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		this.Exploded = true;
		enabled = false;

		// Turning the collider off stops further trigger contacts, so the atom splits at most
		// once.
		this.GetComponent<Collider>().enabled = false;

		if (other == null)
		{
			throw new System.ArgumentNullException("collision");
		}

		this.GetComponent<Animation>().Play();
		this.Explosion.Call();
		Destroy(other.gameObject);
		HideMesh.GetComponent<Renderer>().enabled = false;
		Demo_09_18_neutron neutron=Instantiate(NeutronPrefab, transform.position, transform.rotation) as Demo_09_18_neutron;
		Demo_09_18_neutron neutron_second = Instantiate(NeutronPrefab, transform.position, transform.rotation) as Demo_09_18_neutron;
		if(neutron==null || neutron_second == null)
		{
			return;
		}
		neutron.transform.parent = transform.parent;
		neutron_second.transform.parent = transform.parent;

	}
}
