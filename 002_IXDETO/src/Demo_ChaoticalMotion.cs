using UnityEngine;

public class Demo_ChaoticalMotion : MonoBehaviour
{
    GameObject[] partics;
    int numParticle = 10;
    // Use this for initialization
	void Start ()
	{
        // Ten spheres at 0.2 scale are created at the scene root. Nothing here moves them.
        partics = new GameObject[numParticle];

        for (int i = 0; i < numParticle; i++)
        {
            partics[i] = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            partics[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
