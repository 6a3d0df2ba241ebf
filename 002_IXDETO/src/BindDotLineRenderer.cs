/*
 * Each frame, stretches this object's LineRenderer between p1 and p2 by setting positions 0 and 1,
 * and skips the frame while either end is unassigned.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class BindDotLineRenderer : MonoBehaviour
{
	public Transform p1;
	public Transform p2;

	void Start()
    {
	}
	
	void Update()
    {
        if (p1 == null || p2 == null)
        {
            return;
        }
		GetComponent<LineRenderer>().SetPosition(0, p1.transform.position);
        GetComponent<LineRenderer>().SetPosition(1, p2.transform.position);
	}
}
