using UnityEngine;

/// <summary>
/// With ExecuteInEditMode, Start also runs in the editor. A Rigidbody is required.
/// </summary>
[ExecuteInEditMode]
public class TestD : MonoBehaviour {

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start () {
        Debug.Log(GetComponent<Rigidbody>().velocity);
        Debug.Log(GetComponent<Rigidbody>().angularVelocity);
    }
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
        
	}
}
