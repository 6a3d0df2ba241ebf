using UnityEngine;

public class mouse : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {   
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires every frame while dragging, so this logs repeatedly.
    /// </summary>
    void OnMouseDrag()
    {
        Debug.Log("Drag ended!");
    }

    void OnMouseUp()
    {
        Debug.Log("Drag ended!");
    }
}
