using System;
using UnityEngine;

public class ClickOnObject : MonoBehaviour
{
	/// <summary>
	/// The empty default means a click does nothing until a handler is assigned.
	/// </summary>
	public Action action = delegate() { };

	// Use this for initialization
	void Start ()
	{
	
	}

    void OnMouseDown()
    {
    }

    void OnMouseUp()
    {
        // Fires on release, not on press.
        action();
    }

    // Update is called once per frame
	void Update ()
	{
	
	}

    void OnPress(bool pressed)
    {
        if (!pressed)
        {
            // Fires on release, the same as OnMouseUp.
            action();
        }
    }
}
