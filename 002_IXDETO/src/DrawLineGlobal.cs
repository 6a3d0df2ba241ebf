/*
 * Traces the path of cursor as a LineRenderer trail while activate is true, and also runs in edit
 * mode. FixedUpdate appends a vertex whenever the cursor has moved far enough from the last
 * recorded point, storing positions in this object's local space. Clear empties the line and
 * resets the count.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class DrawLineGlobal : MonoBehaviour {
    public RelativeRotator Rot;
    public Transform cursor,RooTransform;
    public bool activate;
    public int MaxVertSize;
    private Vector3 lateVector,startPos;
    private int vertCount;
    private LineRenderer lr;

    public void SetActive(bool t)
    {
        activate = t;
    }

    public bool GetActive()
    {
        return activate;
    }

    public void Clear()
        { 
         lr.SetVertexCount(0);
        vertCount = 0;
        }

    void Start()
    {
        lateVector = cursor.transform.localPosition;
        startPos = lateVector;
        lr = gameObject.GetComponent<LineRenderer>();
        Clear();
    }

    void FixedUpdate()
    {
            if (activate)
            {
                // A MaxVertSize of 0 means there is no vertex limit.
                if (MaxVertSize == 0 || vertCount < MaxVertSize)
                {
                    Debug.Log(cursor.transform.TransformPoint(Vector3.zero));
                    // The distance threshold is Time.deltaTime, so with a 0.02 s step the cursor
                    // must move more than 0.02 local units.
                    if (Vector3.Distance(transform.InverseTransformPoint(cursor.transform.TransformPoint(Vector3.zero)), transform.InverseTransformPoint(lateVector)) > 1 * Time.deltaTime)
                    {
                        vertCount++;
                        lateVector = cursor.transform.TransformPoint(Vector3.zero);
                        lr.SetVertexCount(vertCount);
                        lr.SetPosition(vertCount - 1, transform.InverseTransformPoint(lateVector));
                    }
                }
            }
    }
}
