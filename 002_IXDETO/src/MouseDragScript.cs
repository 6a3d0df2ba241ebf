/*
 * Plays "Take 001" forward when the pointer starts hovering over this object and backward when it
 * leaves. Counter i lets the repeating OnMouseOver start playback only on its first call of each
 * hover.
 */
using UnityEngine;

public class MouseDragScript : MonoBehaviour
{
	bool activate;
    int i;
	
	void Start () 
    {
        gameObject.GetComponent<Animation>().wrapMode = WrapMode.Default;
    }

    void Update()
    {
       
    }

    void OnMouseOver()
    {

        i++;
        if (i < 2)
        {
            gameObject.GetComponent<Animation>()["Take 001"].speed = 1;
            gameObject.GetComponent<Animation>().Play("Take 001");
        }
	}

    void OnMouseExit()
    {

        i = 0;
        gameObject.GetComponent<Animation>()["Take 001"].speed = -1;
        gameObject.GetComponent<Animation>().Play("Take 001");
    }
	
    
}
