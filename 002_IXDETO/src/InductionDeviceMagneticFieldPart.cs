/*
 * Plays the "Take 001" clip forward at Speed while moving in and backward while moving out. Each
 * arrow shows its own renderer when moving in and its first child's renderer when moving out. The
 * Speed setter and both Start methods reapply the sign, so direction and rate stay in step.
 */
using UnityEngine;

public class InductionDeviceMagneticFieldPart : MonoBehaviour
{
	public GameObject[] arrows;
	bool moveIn = true;


	float speed = 1;


	public float Speed
	{
		get
		{
			return speed;
		}
		set
		{
			speed = value;
			CheckSpeed ();
		}
	}

	void Start ()
	{
		CheckSpeed ();
		CheckMovement ();
	}
	
	void Update ()
	{
	}

	void CheckMovement ()
	{
		if (moveIn)
		{
			foreach (GameObject g in arrows)
			{
				g.GetComponent<MeshRenderer> ().enabled = true;
				g.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
			}
		} 
		else
		{
			foreach (GameObject g in arrows)
			{
				g.GetComponent<MeshRenderer> ().enabled = false;
				g.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;
			}
		}
	}

	void CheckSpeed ()
	{
		if (moveIn)
		{
			// Needs an Animation with a clip named "Take 001", and a Speed of 0 freezes it.
			GetComponent<Animation> () ["Take 001"].speed = Speed;
		} 
		else
		{
			GetComponent<Animation> () ["Take 001"].speed = -Speed;
		}
	}

	public void StartMoveOut ()
	{
		moveIn = false;
		CheckSpeed ();
		CheckMovement ();
	}

	public void StartMoveIn ()
	{
		moveIn = true;
		CheckSpeed ();
		CheckMovement ();
	}
}
