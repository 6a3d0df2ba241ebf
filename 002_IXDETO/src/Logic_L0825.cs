/*
 * While the left button is held and the cursor ray hits a PlaneTakeRay object, either spawns a
 * copy of dragObject or moves the existing copy to the hit point. Each physics step it also shows
 * or hides Magnet from ActivateMagnet, which LogicDragObject_L0825 sets, and passes each new copy
 * to Magnet_Logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class Logic_L0825 : MonoBehaviour
{
    public GameObject dragObject;
	public GameObject Magnet;
	public bool ActivateMagnet;
	public GameObject moveObj;
	public Magnet_Logic MagnetLogic;
	
	//Variables
	private bool timeCountingActivate;
	private float timeCounting;
	
    // Start is called before the first frame update
    void Start()
    {
        // "Quad" gives moveObj an initial value for the name check, and it is looked up again
        // whenever moveObj becomes null.
        moveObj = GameObject.Find("Quad");
		Magnet.SetActive(false);
    }

    void FixedUpdate()
    {
		if(ActivateMagnet)
		{
			Magnet.SetActive(true);
		}
		else
		{
			Magnet.SetActive(false);
		}
		
		if(moveObj == null)
		{
			moveObj = GameObject.Find("Quad");
		}
		
		if(timeCountingActivate)
		{
			timeCounting = timeCounting + Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.Mouse0))
		{
			RaycastHit hit; hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Vector2 drag = new Vector2(transform.localPosition.x, transform.localPosition.z);
			
			if(Physics.Raycast(ray, out hit) && hit.collider.tag == "PlaneTakeRay")
			{
				// Strips the last character before comparing. A copy "Ball#" matches dragObject
				// "Ball" and is moved, while "Quad" becomes "Qua" and triggers a spawn.
				if(moveObj.name.Remove(moveObj.name.Length - 1) != dragObject.name)
				{
					moveObj = Instantiate(dragObject);
					moveObj.name = dragObject.name + "#";
					// The copy is made non-kinematic so physics moves it.
					moveObj.GetComponent<Rigidbody>().isKinematic = false;
					MagnetLogic.moveObj = moveObj;
				}
				else
				{
					moveObj.transform.position = hit.point;	
				}
			}
		}
		
    }
	
	/// <summary>
	/// Splits the count at 2 seconds, calls the matching handler, then zeroes the count.
	/// </summary>
	void LogicTimeCounting()
	{
		timeCountingActivate = false;
		
		if(timeCounting < 2.0f)
		{
			LessTwoSeconds(timeCounting);
		}
		else
		{
			MoreTwoSeconds(timeCounting);
		}
		ResetTimeCounting();
	}
	
	void LessTwoSeconds(float time)
	{
		Debug.Log("Меньше");
		
	}
	
	void MoreTwoSeconds(float time)
	{
		Debug.Log("Больше");
	}
	
	void ResetTimeCounting()
	{
		timeCounting = 0.0f;
	}
}
