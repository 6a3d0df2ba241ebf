using UnityEngine;


public class ModeOptionSpike : MonoBehaviour
{

    public Stereo3D.StereoMode mode = Stereo3D.StereoMode.None;
    public float DepthScale = 1.0f;

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

    /// <summary>
    /// Keeps this object across scene loads so the chosen mode and depth scale persist.
    /// </summary>
    void Awake()
    {
        GameObject.DontDestroyOnLoad(transform.gameObject);
    }
}
