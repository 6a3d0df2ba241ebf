using UnityEngine;

public class Demo_09_18_Basic_all : Demo{
    public GameObject reciver;
    public string message;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Plays this object's Animation if it has one; only without one is the message sent to
    /// reciver.
    /// </summary>
    public void StartScene() {
        if (GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
            return;
        }
        reciver.SendMessage(message);        
    }
}
