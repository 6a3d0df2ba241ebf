using UnityEngine;

public class StiffnessLogic : MonoBehaviour {

	public float deviation = 0.05f;
	public float average_stiffness = 41.67f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Intentionally empty hooks; callers such as AnimationDelegate depend on these signatures.
	/// </summary>
	public void Step(int step)
	{
		
	}

	public void AnimationPause()
	{

	}

	public void AnimationResume()
	{

	}
}
