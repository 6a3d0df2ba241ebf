/*
 * Each frame, copies the world positions of four transforms into the first four path vertices of a
 * tube renderer, so the drawn tube follows those points. The vertices array needs at least four
 * entries.
 */
using UnityEngine;

public class CoilRope : MonoBehaviour {

    public Transform startMinus;
    public Transform center1Minus;
    public Transform center2Minus;
    public Transform center3Minus;

    public TubeRenderer tubeRenderer;

    void Start ()
    {
        tubeRenderer.crossSegments = 80;    
    }
	
	void Update ()
    {
        tubeRenderer.vertices[0].point = startMinus.position;
        tubeRenderer.vertices[1].point = center1Minus.position;
        tubeRenderer.vertices[2].point = center2Minus.position;
        tubeRenderer.vertices[3].point = center3Minus.position;

        // The loop leaves crossSegments at 100 on every frame, so the 80 set in Start lasts only
        // until the first Update.
        for (int a = 0;a <= 100; a++)
        {
            tubeRenderer.crossSegments = a;
        }
    }

}
