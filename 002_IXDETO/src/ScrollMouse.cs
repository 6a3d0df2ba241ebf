/*
 * While the mouse drags this object's collider, each drag frame grows mount's y scale by 0.01 if
 * the pointer's y has not dropped since the last frame, and shrinks it by 0.01 otherwise.
 */
using UnityEngine;

public class ScrollMouse : MonoBehaviour
{
    Vector3 oldMausePOsition;
    public GameObject mount;
    public GameObject colliderMount;
    float mouseDifference;
    float step;

    int angle1;
    int angle2;

    void Start()
    {
        
    }
    void Update ()
    {
    }

    void OnMouseDrag()
    {
        MouseDiffirence();
    }

    void MouseDiffirence()
    {
        step += 1;
        // On the first frame of a drag, the stored position is zero, so the difference equals the
        // pointer's y. For a pointer on screen this is not negative, so that frame always grows
        // the scale.
        mouseDifference = Input.mousePosition.y -  oldMausePOsition.y;
        if (mouseDifference >= 0)
        {
            mount.transform.localScale += new Vector3(0, 0.01f, 0);
            Debug.Log("+1");
        }
        else {
            mount.transform.localScale += new Vector3(0, -0.01f, 0);
            Debug.Log("-1");
        }

        oldMausePOsition = Input.mousePosition;
    }

    void OnMouseUp()
    {
        // Zeroing the stored position makes the next drag start its comparison from the origin.
        oldMausePOsition = new Vector3(0.0f, 0.0f, 0.0f);
    }
}
