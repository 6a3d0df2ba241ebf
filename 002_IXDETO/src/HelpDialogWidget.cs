using UnityEngine;

/// <summary>
/// A help row that can size itself to the width its container gives it.
/// </summary>
public abstract class HelpDialogWidget : MonoBehaviour
{
    public abstract void RecalculateSize();

    public abstract UIWidget Widget {get;}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
