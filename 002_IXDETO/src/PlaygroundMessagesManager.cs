using UnityEngine;

/// <summary>
/// Playground messages manager.
/// </summary>
public class PlaygroundMessagesManager : MonoBehaviour {
	
	/// <summary>
	/// This method has no body, so messages passed to it are not displayed.
	/// </summary>
	public void ShowMessage(string message) {
	}

	void Start () {
	}
	

	void Update () {
	
	}
}
