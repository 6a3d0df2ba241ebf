/*
 * While Activate is set, moves Car toward or away from Mugnet. TriggerScript_l0825 sets Activate
 * and EqualTag from the tags of touching triggers. Start scans the direct children of both objects
 * for pole dots by name, and it stores the magnet's two pole colliders in ListColliders, which the
 * trigger script disables and re-enables.
 */
using UnityEngine;

public class MainLogic_L0825 : MonoBehaviour
{
	public GameObject Mugnet;
	public GameObject Car;
	public GameObject nDotMugnet;
	public GameObject sDotMugnet;
	public GameObject nDotCar;
	public GameObject sDotCar;
	public Vector3 direction;
	public bool Activate;
	public bool EqualTag;
	public Collider[] ListColliders = new Collider[2];
	
    // Start is called before the first frame update
    void Start()
    {
        SearchObgect(Mugnet);
		SearchObgect(Car);
    }

    // Update is called once per frame
    void Update()
    {
		if(Activate)
		{
			direction = Mugnet.transform.position - Car.transform.position;
			if(!EqualTag)
			{
				// Moves 0.01 units per frame along the connecting line, so speed depends on frame
				// rate. Differing tags attract, and equal tags repel.
				Car.transform.position = Car.transform.position + (direction.normalized/100);
			}
			else
			{
				Car.transform.position = Car.transform.position - (direction.normalized/100);
			}
		}
    }
	
	/// <summary>
	/// Runs the same search on both objects and checks only direct children. N_Dot and S_Dot fill
	/// the magnet slots and ListColliders, while DotN and DotS fill the car slots, whichever parent
	/// they are found under.
	/// </summary>
	void SearchObgect(GameObject gObj)
	{
		for(int i = 0; i < gObj.transform.childCount; i++)
		{
			if(gObj.transform.GetChild(i).name == "N_Dot")
			{
				nDotMugnet = gObj.transform.GetChild(i).gameObject;
				ListColliders[0] = nDotMugnet.GetComponent<Collider>();
			}
			if(gObj.transform.GetChild(i).name == "S_Dot")
			{
				sDotMugnet = gObj.transform.GetChild(i).gameObject;
				ListColliders[1] = sDotMugnet.GetComponent<Collider>();
			}
			if(gObj.transform.GetChild(i).name == "DotN")
			{
				nDotCar = gObj.transform.GetChild(i).gameObject;
			}
			if(gObj.transform.GetChild(i).name == "DotS")
			{
				sDotCar = gObj.transform.GetChild(i).gameObject;
			}
		}
	}
}
