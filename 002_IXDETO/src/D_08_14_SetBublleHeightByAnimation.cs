/*
 * Each frame maps the named animation's progress onto the GenerateVolume's heightFly, scaling
 * upDir by time over length, and drops it to 0.15 in the clip's last second.
 */
using UnityEngine;

public class D_08_14_SetBublleHeightByAnimation : MonoBehaviour
{
    public string animation;
    public float upDir;
    public GenerateVolume aqua;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        print(gameObject.GetComponent<Animation>()[animation].time);
        if (gameObject.GetComponent<Animation>()[animation].time >= gameObject.GetComponent<Animation>()[animation].length - 1)
        {
            aqua.heightFly = 0.15f; 
            return;
        }
        if (gameObject.GetComponent<Animation>()[animation].time == 0)
        {
            return;
        }
        // E.g. upDir 3, time 5 and length 10 give heightFly 1.5; at time exactly 0 the value is
        // left unchanged.
        aqua.heightFly = upDir * (gameObject.GetComponent<Animation>()[animation].time / gameObject.GetComponent<Animation>()[animation].length); 

	}
}
