/*
 * Turns on or off every component, on this object or its children, whose type is named by the
 * component string.
 */
using UnityEngine;

public class ActivateByComponent : MonoBehaviour
{

    public string component;

    public void Enable(bool t)
    {
        foreach (MonoBehaviour s in transform.GetComponentsInChildren(System.Type.GetType(component)))
        {
            s.enabled = t;
        }
    }
	// Update is called once per frame
	void Update ()
	{
	}
}
