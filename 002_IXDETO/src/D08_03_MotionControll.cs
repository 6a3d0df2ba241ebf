using UnityEngine;

public class D08_03_MotionControll : MonoBehaviour
{
    Demo_rndmDir_movement[] shits;
	// Use this for initialization
	void Start ()
	{
        // Movers are collected once and stay disabled until Run. Movers added after Start are not
        // affected by Run.
        shits = GetComponentsInChildren<Demo_rndmDir_movement>();
        foreach (Demo_rndmDir_movement s in shits)
        {
            s.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{      
	}
    public void Run()
    {
        foreach (Demo_rndmDir_movement s in shits)
        {
            s.enabled = true;
        }
    }
}
