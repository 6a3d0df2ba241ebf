/*
 * Each frame places target at withBind's position plus offset; with calculateOffsetOnStart, offset
 * becomes their separation at start.
 */
using UnityEngine;

public class BindTransform:MonoBehaviour {
    public Transform target;
    public Transform withBind;
    public Vector3 offset;
    public bool calculateOffsetOnStart = false;

    void Start()
    {
        if (calculateOffsetOnStart)
        {
            offset = target.position - withBind.position;
        }
    }

    void Update()
    {
        target.position = withBind.position + offset;
    }
}
