/*
 * Start copies the inspector's size and material into static properties, which CursorRenderer
 * reads without needing a reference. The statics hold 0 and null until Start has run.
 */
using UnityEngine;

public class CursorSettings : MonoBehaviour {
    public Material CursorMaterial;

    public float CursorHeight = 0.05f;
    public float CursorWidth = 0.05f;

    static Vector3 mousePos;
    static Material mat;

    public static float CursorW {
        get;
        private set;
    }
    public static float CursorH {
        get;
        private set;
    }
    public static Material CursorM {
        get;
        private set;
    }

    void Start () {
        CursorH = CursorHeight;
        CursorW = CursorWidth;
        CursorM = CursorMaterial;
    }
}
