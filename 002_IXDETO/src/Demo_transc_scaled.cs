/*
 * Blends from idle into "Take 001" as this object nears target, weighted by distance.
 */
using UnityEngine;

public class Demo_transc_scaled : MonoBehaviour
{
    public Transform target;
    bool needToUpdate = true;
	// Use this for initialization
	void Start ()
	{
        gameObject.GetComponent<Animation>().Play("idle");
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (needToUpdate)
        {
            float s = Vector3.Distance(gameObject.transform.position, target.transform.position);

            // Between 0.1 and 1 units the weight is the square root of the distance, e.g. 0.5 at
            // 0.25; below 0.1 the clip plays fully and updating stops until OnEnable re-arms it.
            if (s < 1f && s > 0.1f)

            {
                gameObject.GetComponent<Animation>().Blend("Take 001", Mathf.Sqrt(s));
            }
            else if (s < 0.1f)
            {
                gameObject.GetComponent<Animation>().Play("Take 001");
                needToUpdate = false;
            }
            else
            {
                gameObject.GetComponent<Animation>().Play("idle");
            }
        }
	}
    void OnEnable() {
        needToUpdate = true;
    }
}
