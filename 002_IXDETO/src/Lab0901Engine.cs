/*
 * Each frame, places cube at the corner point formed by dotStart and dotFinish. One-shot flags,
 * cleared after running, show the sphere, drop a marker sphere at the marker's pose, or record the
 * marker's height.
 */
using UnityEngine;

public class Lab0901Engine : MonoBehaviour
{
    public GameObject sphere;
    public GameObject marker;
    public GameObject dotStart;
    public GameObject dotFinish;
    public GameObject cube;
    private Vector3 posMarkerDesktop = new Vector3(0, 0, 0);
    private Quaternion rotationMarkerDesktop;
    private float posMarker;
    public bool activSphere;
    public bool activeNormalGravity;
    public bool activeSavePosMarkerDesktop;
    public bool activeSavePosMarker;
    public bool getPosLineage1;

    // Start is called before the first frame update
    void Start()
    {
        // The sphere stays hidden until activSphere is set.
        sphere.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (activSphere)
        {
            ActivSpphere();
            activSphere = false;
        }

        if(activeSavePosMarkerDesktop)
        {
            SavePosMarkerDesktop();
            activeSavePosMarkerDesktop = false;
        }

        if (activeSavePosMarker)
        {
            SavePosMarker();
            activeSavePosMarker = false;
        }
       
        // This runs every frame, so the cube follows the dots as they move.
        cube.transform.position = ReturnPointHeight(dotStart, dotFinish);
    }

    /// <summary>
    /// Returns a point under the higher dot at the lower dot's height. For example, dotOwn (0, 5,
    /// 0) and dotTwo (4, 1, 0) give (0, 1, 0). On equal heights, the else branch takes dotTwo's x
    /// and z.
    /// </summary>
    Vector3 ReturnPointHeight(GameObject dotOwn, GameObject dotTwo)
    {
        Vector3 finalPos;
        if (dotTwo.transform.position.y < dotOwn.transform.position.y)
        {
            finalPos = new Vector3(dotOwn.transform.position.x, dotTwo.transform.position.y, dotOwn.transform.position.z);
        }
        else
        {
            finalPos = new Vector3(dotTwo.transform.position.x, dotOwn.transform.position.y, dotTwo.transform.position.z);
        }

        return finalPos;
    }

    void ActivSpphere()
    {
        sphere.SetActive(true);
    }

    /// <summary>
    /// Each call adds a new unparented sphere primitive at 0.5 scale with its default collider, so
    /// repeated saves leave several spheres in the scene.
    /// </summary>
    void SavePosMarkerDesktop()
    {
        posMarkerDesktop = marker.transform.position; 
        rotationMarkerDesktop = marker.transform.localRotation;

        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        go.transform.position = posMarkerDesktop;
        go.transform.localRotation = rotationMarkerDesktop;
        go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    void SavePosMarker()
    {
        posMarker = marker.transform.position.y;
    }

    /// <summary>
    /// Multiplies local scales up the parent chain, for example child (0.5, 1, 1) under parent (2,
    /// 2, 2) gives (1, 2, 2). Parent rotations are not taken into account.
    /// </summary>
    public static Vector3 GetWorldScale(Transform transform)
    {
        Vector3 worldScale = transform.localScale;
        Transform parent = transform.parent;

        while (parent != null)
        {
            worldScale = Vector3.Scale(worldScale, parent.localScale);
            parent = parent.parent;
        }

        return worldScale;
    }
}
