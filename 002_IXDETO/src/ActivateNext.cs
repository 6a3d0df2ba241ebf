/*
 * Clicking this object's collider advances the assigned ObjectSwitcher to its next item.
 */
using UnityEngine;

public class ActivateNext : MonoBehaviour
{
    public ObjectSwitcher sobj;
	void Start ()
	{
        
    }

	void Update ()
    {
    }

    void OnMouseDown()
    {
        sobj.ActivateNext();
    }
}
