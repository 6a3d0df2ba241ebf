using UnityEngine;

/// <summary>
/// Gives a one-off push off-centre, so the body moves and spins.
/// </summary>
public class Demo_09_07Force : MonoBehaviour {

    public void AddForce()
    {
        // Impulse applies the full change at once, independent of the step time.
        GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up*0.05f+Vector3.right*0.5f,transform.position + transform.up * 0.1f, ForceMode.Impulse);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
