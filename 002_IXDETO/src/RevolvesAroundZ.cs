/*
 * Turns its object about its local z axis every physics step.
 */
using UnityEngine;

public class RevolvesAroundZ : MonoBehaviour
{
    public float speed;

	void Start ()
	{
	}

	void Update ()
	{
	}

    void FixedUpdate()
    {
        transform.RotateAroundLocal(Vector3.forward, speed * Time.deltaTime);
    }
}
