/*
 * Gives a Rigidbody a random start orientation with no motion, then each frame pushes it with a
 * random local force scaled by temperature.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Demo_rndmDir_movement : MonoBehaviour
{
    public float temperature = 10.0f;

    void Awake()
    {
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        gameObject.GetComponent<Rigidbody>().angularDrag = 0;
        transform.rotation = Quaternion.Euler(Random.Range(-360.0f, 360.0f), Random.Range(-360.0f, 360.0f), Random.Range(-360.0f, 360.0f));
    }

	void Start ()
	{
        
	}
	
	void Update ()
	{
        Move();
	}
    void Move()
    {
        // The force is (cos²θ, sinθ, cosθ·sinθ), so its x part is never negative; e.g. θ = π/2
        // gives a pure local up push of size temperature.
        float theta = Random.Range(0, 2f * Mathf.PI);
            float x = Mathf.Pow(Mathf.Cos(theta), 2);
            float y = Mathf.Sin(theta);
            float z = Mathf.Cos(theta) * Mathf.Sin(theta);
            gameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(x, y, z) * temperature);
        


    }
}
