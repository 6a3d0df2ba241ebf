/*
 * Shows a video texture behind the scene on a huge quad parented to the camera, and each frame
 * fits the camera projection and texture mapping so the video fills the screen at its own aspect
 * ratio. OnEnable copies the camera's settings into an inactive child camera and builds the quad;
 * OnDisable copies the settings back and destroys both. CamMatrix4X4 supplies the base projection
 * that Update rescales, and TargetTexture feeds the shared material.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RenderVideoBackground : MonoBehaviour
{
    public Texture targerTexture;

    /// <summary>
    /// Shared by every instance and built lazily on first access, so texture and shader values set
    /// by one component affect all of them.
    /// </summary>
    static Material videoMat;

    /// <summary>
    /// Getting video material. You can use it as material for your display object.
    /// Script will grab texture from this material automatically.
    /// </summary>
    /// <value>Video background material.</value>
    public Material VideoBackgroundInScreenSpace
    {
        get
        {
            if (videoMat == null)
            {
                videoMat = new Material(Shader.Find("Shader Forge/VideoBackgroundInScreenSpace"));
                videoMat.SetTextureScale("_WebCamTexture", new Vector2(0.5f, 0.5f));
                videoMat.SetTextureOffset("_WebCamTexture", new Vector2(0.0f, 0.5f));
            }
            return videoMat;
        }
    }

    /// <summary>
    /// Inner texture in video material can be changed with this setter.
    /// </summary>
    /// <value>Texture that should be rendered as webcam video background.</value>
    public Texture TargetTexture
    {
        get { return targerTexture; }
        set
        {
            // Only this setter pushes the texture into the material; assigning the serialized
            // field alone leaves the material unchanged.
            targerTexture = value;
            VideoBackgroundInScreenSpace.SetTexture("_WebCamTexture", value);
        }
    }

    Texture tex;

    private CameraClearFlags clearFlags;
    private Matrix4x4 projectionMatrix;
    private Material skybox;

    Texture camNotFound;
    [SerializeField]
    private bool flipHorizongtal = true;
    [SerializeField]
    private bool flipVertical = true;

    void Start()
    {
        camNotFound = Resources.Load<Texture>("SplashScreen1920х1080");
        bool _swapUV=false;
        // The flip flags become 1 or 0 shader floats here only, so changing FlipHorizongtal or
        // FlipVertical after Start does not reach the material.
        bool _oneMinusU= this.flipHorizongtal;
        bool _oneMinusV= this.flipVertical;

        VideoBackgroundInScreenSpace.SetFloat("_SwapUV", _swapUV ? 1.0f : 0f);
        VideoBackgroundInScreenSpace.SetFloat("_oneMinusU", _oneMinusU ? 1.0f : 0f);
        VideoBackgroundInScreenSpace.SetFloat("_oneMinusV", _oneMinusV ? 1.0f : 0f);
    }

    GameObject backgroundPlane;
    GameObject camGO;
    /// <summary>
    /// Script create pair of cameras and 3d planes when component is created, destroying all of them
    /// when component is turned off.
    /// </summary>
    void OnEnable()
    {
        var cam = this.GetComponent<Camera>(); //original cam

        // Inactive child camera holding a copy of the original settings, restored in OnDisable;
        // being inactive, it never renders.
        camGO = new GameObject();
        camGO.transform.parent = transform;
        camGO.SetActive(false);
        var camCopy = camGO.AddComponent<Camera>();
        camCopy.CopyFrom(cam);
        // Raised so the quad placed 3800 units ahead stays inside the far clip plane.
        cam.farClipPlane = 5000;
        backgroundPlane = GameObject.CreatePrimitive(PrimitiveType.Quad);
        backgroundPlane.transform.parent = transform;
        backgroundPlane.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f * 3800);
        backgroundPlane.transform.localScale = new Vector3(1.0f * 10000, 1.0f * 10000, 1.0f * 10000);

        backgroundPlane.GetComponent<Renderer>().material = VideoBackgroundInScreenSpace;
        backgroundPlane.layer = LayerMask.NameToLayer("VideoBackground");
    }

    public bool FlipHorizongtal
    {
        get
        {
            return this.flipHorizongtal;
        }
        set
        {
            this.flipHorizongtal = value;
        }
    }

    public bool FlipVertical
    {
        get
        {
            return this.flipVertical;
        }
        set
        {
            this.flipVertical = value;
        }
    }

    Matrix4x4 cameraProjectionMatrix;

    public Matrix4x4 CamMatrix4X4
    {
        get
        {
            return this.cameraProjectionMatrix;
        }
        set
        {
            this.cameraProjectionMatrix = value;
            // Seeding updatedMatrix gives Update every element besides m00 and m11, which it
            // recomputes from the base each frame.
            this.updatedMatrix = value;
            if (enabled)
            {
                GetComponent<Camera>().projectionMatrix = this.cameraProjectionMatrix;
            }
        }
    }

    void OnDisable()
    {
        try
        {
            // Any exception here is swallowed and skips the remaining steps.
            this.GetComponent<Camera>().CopyFrom(camGO.GetComponent<Camera>());
            Destroy(camGO);
            Destroy(backgroundPlane);
        }
        catch (System.Exception)
        {
        }
    }

    Matrix4x4 updatedMatrix;
    void Update()
    {
        // Without a texture the projection stays as last set.
        if (targerTexture == null)
            return;
        float x = 1.0f;
        float y = 1.0f;

        float videoHeight = targerTexture.width;
        float videoWidth = targerTexture.height;

        // multiplier = (texture width / texture height) * (screen height / screen width). A
        // 640x480 video on a 1920x1080 screen gives 1.333*0.5625 = 0.75 and takes the first
        // branch; 1280x720 on 1024x768 gives 1.778*0.75 = 1.333 and takes the second. Matching
        // aspects give 1.0 and the second branch with no change.
        float multiplier =
          ((((videoHeight / videoWidth))) * ((Screen.height * 1.0f) / (Screen.width)));
        // Depending on the multiplier, crop either horizontally or vertically
        if (multiplier < 1.0)
        {
            // Example 0.75: m11 grows by 1/0.75 = 1.333 and V is scaled by 0.75.
            updatedMatrix.m11 = cameraProjectionMatrix.m11 / multiplier;
            updatedMatrix.m00 = cameraProjectionMatrix.m00;
            VideoBackgroundInScreenSpace.SetFloat("_MultiplyV", multiplier * y);
            VideoBackgroundInScreenSpace.SetFloat("_AddV", 0.0f);
            VideoBackgroundInScreenSpace.SetFloat("_MultiplyU", x);
            VideoBackgroundInScreenSpace.SetFloat("_AddU", 0.0f);
        }
        else
        {
            // Example 1.333: m00 grows by 1.333, and U is scaled by 0.75 and shifted by 0.25.
            updatedMatrix.m00 = cameraProjectionMatrix.m00 * multiplier;
            updatedMatrix.m11 = cameraProjectionMatrix.m11;
            VideoBackgroundInScreenSpace.SetFloat("_MultiplyU", (1.0f / (multiplier)) * x);
            VideoBackgroundInScreenSpace.SetFloat("_AddU", 1.0f - (1.0f / (multiplier)));
            VideoBackgroundInScreenSpace.SetFloat("_MultiplyV", y);
            VideoBackgroundInScreenSpace.SetFloat("_AddV", 0.0f);
        }

        GetComponent<Camera>().projectionMatrix = updatedMatrix;
    }
}
