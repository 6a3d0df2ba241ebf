/*
 * Each frame, shapes a four-point tube. start, center1 and center2 set the first three points, and
 * the last follows the first set Dotbind flag in the order grader, sledge, snowmobile, falling
 * back to dotFinish. Dotbind and SnapToPoints are found once and cached in static fields.
 */
using UnityEngine;

public class RopeDote : MonoBehaviour
{
    public Transform start;
    public Transform center1;
    public Transform center2;
    public static Dotbind obj;
    public static SnapToPoints objSnapToPoint;
    public TubeRenderer tubeRenderer;

    void Start()
    {
        if (obj == null)
        {
            obj = FindObjectOfType<Dotbind>();
        }
        if (objSnapToPoint == null)
        {
            objSnapToPoint = FindObjectOfType<SnapToPoints>();
        }
        // Cross segments start at 25 and rise by one per frame up to 100, so the tube's
        // cross-section detail builds up over 75 frames.
        tubeRenderer.crossSegments = 25;
    }
    void Update()
    {
        tubeRenderer.vertices[0].point = start.position;
        tubeRenderer.vertices[1].point = center1.position;
        tubeRenderer.vertices[2].point = center2.position;

        if (obj.goGraderBool)
        {
            tubeRenderer.vertices[3].point = obj.lookAtPOsGrader.transform.position;
        }
        else if (obj.goSledgeBool)
        {
            tubeRenderer.vertices[3].point = obj.lookAtSledge.transform.position;
        }
        else if (obj.goSnowmobileBool)
        {
            tubeRenderer.vertices[3].point = obj.lookAtPOsSnowmobile.transform.position;
        }
        else
        {
            tubeRenderer.vertices[3].point = obj.dotFinish.transform.position;
        }
        if (tubeRenderer.crossSegments < 100)
        {
            tubeRenderer.crossSegments++;
        }
    }
}
