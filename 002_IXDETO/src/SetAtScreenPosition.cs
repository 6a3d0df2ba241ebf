/*
 * Places this object at the world point behind an offset screen corner, in the editor and at run
 * time. It recalculates every frame, so it follows resolution and camera changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetAtScreenPosition : MonoBehaviour {
    public bool Left;
    public bool Bottom;
    public float HorizIndent;
    public float VerticIndent;
    public float distance;
    public Camera cam;


    Vector3 screenPos;
	
	void Awake() {
        // Indents count from the left or bottom edge when those flags are set, otherwise from the
        // right or top, e.g. width 1920 with Left false and HorizIndent 100 gives x 1820. Distance
        // is the depth in world units from the camera.
        screenPos = new Vector3(Left ? HorizIndent : Screen.width - HorizIndent, Bottom ? VerticIndent : Screen.height - VerticIndent, distance);

        if (!cam)
            cam = Camera.main;

        // Uses the assigned camera, falling back to Camera.main.
        if (cam)
            transform.position = cam.ScreenToWorldPoint(screenPos); ;
    }

    void Start () {
		
	}
	
	void Update () {
        screenPos = new Vector3(Left ? HorizIndent : Screen.width - HorizIndent, Bottom ? VerticIndent : Screen.height - VerticIndent, distance);
        if (!cam)
            cam = Camera.main;
        // With no camera at all, the position is left unchanged.
        if (cam)
            transform.position = cam.ScreenToWorldPoint(screenPos); ;
    }
}
