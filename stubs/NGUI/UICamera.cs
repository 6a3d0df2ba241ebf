// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UICamera, the event source that tracks the selected object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;

    static GameObject mSelected;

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
}
