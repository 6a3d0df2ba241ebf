/*
 * StartScene plays the default Animation on whichever object the sibling ObjectSwitcher has
 * active, and NextStage advances that switcher.
 */
using UnityEngine;


public class Demo_08_ : Demo
{
	void Start ()
    {
 
	}

    void Update ()
    {
 
	}

    public void StartScene()
    {
        ObjectSwitcher os = GetComponent<ObjectSwitcher>();
        
        os.GetActiveGameObject().GetComponent<Animation>().Play();
    }

    public void NextStage()
    {
        ObjectSwitcher os = GetComponent<ObjectSwitcher>();
        os.ActivateNext();
    }
  
}
