using UnityEngine;

/// <summary>
/// Start and OnEnable have no body, so enabling this component has no effect itself.
/// </summary>
public class Demo_transc_bigPrevStart : MonoBehaviour {
    public string startAnimation = string.Empty;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() {
    }
}
