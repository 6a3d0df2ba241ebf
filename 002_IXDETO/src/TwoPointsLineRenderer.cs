using UnityEngine;

/// <summary>
/// Stretches a two-point line between pointA and pointB.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class TwoPointsLineRenderer : MonoBehaviour {
    LineRenderer lineRenderer;
    public Transform pointA;
    public Transform pointB;
	
	// Use this for initialization
	void Start ()
    {
         lineRenderer = gameObject.GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Positions are in world space; both points are read again every frame, so moving either
        // one updates the line.
        lineRenderer.SetPosition(0, pointA.position);
        lineRenderer.SetPosition(1, pointB.position);
	}
}
