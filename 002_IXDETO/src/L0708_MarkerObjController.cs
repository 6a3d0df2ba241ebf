/*
 * Each frame, pulls obj toward this marker with a force ten times the offset, after removing the
 * offset's component along gravity so only horizontal steering is applied.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class L0708_MarkerObjController : MonoBehaviour
{
	public L0708_ObjectController obj;

	// Use this for initialization
	void Start()
    {
    } 
    // Update is called once per frame
	void Update()
    {
        if (!obj)
            return;

        Vector3 controlPosition = transform.position - obj.transform.position;


        Vector3 near = Physics.gravity.normalized;
        float distance = Vector3.Dot(controlPosition, near);
        controlPosition -= near * distance;

        obj.GetComponent<Rigidbody>().AddForce(controlPosition * 10);

    }
	void OnGUI()
	{
	}
}
