/*
 * Colors every rendered object under waterObjects by its distance from this object, giving each a
 * fresh Specular material at start so colors are set per object.
 */
using UnityEngine;

public class Demo_convection : MonoBehaviour
{
    public GameObject waterObjects;
    GameObject[] tObj;
    public float coef = 0.5f;
	// Use this for initialization
	void Start ()
	{
        foreach (Transform s in waterObjects.GetComponentsInChildren<Transform>())
        {
            if (s.GetComponent<Renderer>())
            {
                s.gameObject.GetComponent<Renderer>().material = new Material(Shader.Find("Specular"));
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
        foreach (Transform s in waterObjects.GetComponentsInChildren<Transform>())
        {
            if (s.GetComponent<Renderer>())
            {

                float pos = Vector3.Distance(s.gameObject.transform.position, this.transform.position);
                    // Red follows the cosine and blue the sine of distance over coef; e.g. with
                    // coef 0.5 a distance of 0.785 gives red near 0 and blue near 1.
                    s.gameObject.GetComponent<Renderer>().material.color = new Color(Mathf.Cos(pos / coef), 0.2f, Mathf.Sin(pos / coef));

            }
        }
	}
}
