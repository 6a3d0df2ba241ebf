// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIButtonMessage, the component
// by which the GUI prefabs join a clicked button to its handler method.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    /// <summary>The object whose scripts get the message; none means this one.</summary>
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName))
            (target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
