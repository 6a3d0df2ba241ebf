using UnityEngine;

/// <summary>
/// Class is used to calculate compitable matrix.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ShowCamProjectionMatrix : MonoBehaviour
{

    Camera cam;
    public Matrix4x4 matrix;
    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so the live projection matrix can be read in the inspector.
        matrix = cam.projectionMatrix;
    }
}
