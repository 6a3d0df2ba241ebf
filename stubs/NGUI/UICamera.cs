// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UICamera, the event source that tracks the selected object
// and sends the hover and the wheel to the widget under the mouse.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;

    static GameObject mSelected;
    GameObject mHover;

    /// <summary>
    /// The object that has the keyboard focus. NGUI selects an object when it is pressed
    /// (the widgets here do it on OnPress); a host may set it too. A change sends OnSelect(false)
    /// to the old object and OnSelect(true) to the new one.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
                return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null)
                old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value != null)
                value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The widget under the mouse is the first collider on this camera's ray through it, within the camera's range.
    /// A change sends OnHover(false) to the old widget and OnHover(true) to the new one; a turned wheel sends it OnScroll.
    /// </summary>
    void Update()
    {
        Camera cam = GetComponent<Camera>();
        if (!useMouse || cam == null)
            return;
        RaycastHit hit;
        GameObject over = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane - cam.nearClipPlane) ? hit.collider.gameObject : null;
        if (over != mHover)
        {
            if (mHover != null)
                mHover.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
            mHover = over;
            if (over != null)
                over.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
        }
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0f && mHover != null)
            mHover.SendMessage("OnScroll", scroll, SendMessageOptions.DontRequireReceiver);
    }
}
