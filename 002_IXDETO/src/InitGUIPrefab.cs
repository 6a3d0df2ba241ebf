using UnityEngine;


/// <summary>
/// This Component is the temporary solution for problem in Splash Screen
/// </summary>
public class InitGUIPrefab : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
	// Reading Instance here creates the shared GUI if it does not exist yet.
	GUIManager manager = GUIManager.Instance;	
	}

	void Update()
	{
	}
}
