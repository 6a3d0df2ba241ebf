/*
 * Lets the user drag this object with the mouse at a fixed screen depth. OnMouseDown records the
 * object's depth in screen space, and OnMouseDrag projects the cursor back into the world at that
 * depth each frame.
 */
using UnityEngine;

public class DragMagnetScript_L0825 : MonoBehaviour
{
	public GameObject Magnet;
    private Vector3 screenPoint;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Debug.Log("Нажал");
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }
	
	void OnMouseDrag()
	{
		// Reusing the stored depth keeps the object on a plane parallel to the camera.
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Debug.Log("перетаскиваю");
            Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint);
            transform.position = cursorPosition;
	}
}
