using UnityEngine;

public class numbers : MonoBehaviour {

	public TextMesh number;
	Vector3 spos;
    public float speed = 1;
	// Use this for initialization
	void Start () {
		spos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left*Time.deltaTime*speed);
	}

	/// <summary>
	/// Called by name through SendMessage. It moves the label back to its start position.
	/// </summary>
	void Respawn(int num){
		number.text = num.ToString();
		transform.position = spos;
	}

	public int GetNumber(){
		// Throws if the text is not an integer.
		return int.Parse(number.text);
	}
}
