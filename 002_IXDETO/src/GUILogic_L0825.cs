/*
 * Cycles through the children of ArrayDragObject, showing one at a time at ObjectDot and handing
 * it to Logic_L0825 as the object to spawn. Start hides every child. NextMethod and BackMethod
 * step the index with wrap-around, remove spawned copies, then hide all other children. Spawned
 * copies are recognised by names containing "#", the suffix Logic_L0825 adds to them.
 */
using UnityEngine;

public class GUILogic_L0825 : MonoBehaviour
{
    public Logic_L0825 MainLogic;
    public GameObject ArrayDragObject;
	public Transform ObjectDot;
	private int countObj = 0;
    // Start is called before the first frame update
    void Start()
    {
		for(int i = 0; i < ArrayDragObject.transform.childCount; i++)
		{
			ArrayDragObject.transform.GetChild(i).gameObject.SetActive(false);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NextMethod()
	{
		countObj++;
		// Wraps 7 to 0, so the container needs at least eight children. Since countObj starts at
		// 0, the first Next call shows child 1.
		if(countObj > 7)
		{
			countObj = 0;
		}
		ArrayDragObject.transform.GetChild(countObj).gameObject.SetActive(true);
		ArrayDragObject.transform.GetChild(countObj).gameObject.transform.position = ObjectDot.position;
		RemoveClone();
		MainLogic.dragObject = ArrayDragObject.transform.GetChild(countObj).gameObject;
		HideObjects();
	}
	
	public void BackMethod()
	{
		countObj--;
		if(countObj < 0)
		{
			// Wraps 0 to 7, so Back from the start shows child 7.
			countObj = 7;
		}
		ArrayDragObject.transform.GetChild(countObj).gameObject.SetActive(true);
		ArrayDragObject.transform.GetChild(countObj).gameObject.transform.position = ObjectDot.position;
		RemoveClone();
		MainLogic.dragObject = ArrayDragObject.transform.GetChild(countObj).gameObject;
		HideObjects();
	}
	
	private void RemoveClone()
	{
		// Scans every active GameObject in the scene on each call.
		var allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		for(int i = 0; i < allObjects.Length;i++)
		{
			if(allObjects[i].name.Contains("#"))
			{
				Destroy(allObjects[i]);
			}
		} 
	}
	
	private void HideObjects()
	{
		for(int i = 0; i < ArrayDragObject.transform.childCount; i++)
		{
			if(i != countObj)
			{
				ArrayDragObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
