/*
 * When a collider named "Kamen" enters, stops "pusk" on the "strelka" Animator, hides that
 * object's second child's skinned mesh, and clears pokFupr on Prujina's BlendShapesAndAnimCol.
 */
using UnityEngine;

public class trigerS : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

    void OnTriggerEnter(Collider other) {
        if (other.name == "Kamen") {
            GameObject.Find("strelka").GetComponent<Animator>().SetBool("pusk", false);
            GameObject.Find("strelka").transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
            GameObject.Find("Prujina").GetComponent<BlendShapesAndAnimCol>().pokFupr = false;
        }
    }
	// Update is called once per frame
	void Update ()
	{
	
	}
}
