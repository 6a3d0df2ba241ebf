using UnityEngine;

public class AnimationDelegate : MonoBehaviour {

	public StiffnessLogic logic;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Forwards an animation event to the linked StiffnessLogic, so logic has to be assigned.
	/// </summary>
	public void kAnimationPause()
	{
		logic.AnimationPause ();
	}

}
