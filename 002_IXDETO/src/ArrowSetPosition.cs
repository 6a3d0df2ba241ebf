/*
 * Turns an arrow so the direction from StartPos to EndPos recorded at Awake now points along a
 * requested segment, then moves both markers onto that segment's ends.
 */
using UnityEngine;

public class ArrowSetPosition : MonoBehaviour
{
    public Transform StartPos;
    public Transform EndPos;

    private Vector3 startDirection;
    private Quaternion startRotation;

    private void Awake()
    {
        startDirection = EndPos.position - StartPos.position;
        startRotation = transform.rotation;
    }

    public void SetNewPosition(Vector3 startPos, Vector3 endPos)
    {
        transform.rotation = Quaternion.FromToRotation(startDirection, endPos - startPos)*startRotation;

        StartPos.position = startPos;
        EndPos.position = endPos;
    }
}
