using UnityEngine;

public class Kidaem : MonoBehaviour 
{
	
	void Start () 
	{
	
	}
	
	/// <summary>
	/// Teleports the object to world position (0, 2, 0) on click.
	/// </summary>
	void OnMouseDown () 
	{
		transform.position = new Vector3 (0, 2, 0);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
