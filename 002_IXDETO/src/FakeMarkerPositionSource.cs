/*
 * In the editor only, Start caches the MarkerObject and copies Rot into EulerRotation.
 */
using UnityEngine;

[RequireComponent (typeof (MarkerObject))]
public class FakeMarkerPositionSource : MonoBehaviour
{
    private MarkerObject mObject;
    public Vector3 Pos;
    public Quaternion Rot;
    public Vector3 EulerRotation;
    public bool Detected = true;

    void Start() {
        if (Application.isEditor)
        {
            mObject = GetComponent<MarkerObject>();
            EulerRotation = Rot.eulerAngles;
        }

    }
}
