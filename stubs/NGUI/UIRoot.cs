// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIRoot, the top of an NGUI hierarchy.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    /// <summary>Virtual screen height the GUI is laid out for; 0 keeps one unit per pixel.</summary>
    public int manualHeight;

    /// <summary>Units per screen pixel.</summary>
    public float pixelSizeAdjustment
    {
        get { return manualHeight > 0 ? (float)manualHeight / Screen.height : 1f; }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
