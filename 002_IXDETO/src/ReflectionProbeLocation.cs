/*
 * Each frame, moves the probe to the main camera's position mirrored in the plane y = 0 and
 * re-renders it.
 */
using UnityEngine;

public class ReflectionProbeLocation : MonoBehaviour
{
    private ReflectionProbe probe;

    private void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }

    private void Update()
    {
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y * -1,
            Camera.main.transform.position.z);
        probe.RenderProbe();
    }
}
