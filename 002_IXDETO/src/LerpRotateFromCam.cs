using UnityEngine;

/// <summary>
/// Eases the rotation toward the "SceneCamera" rotation by deltaTime each physics step.
/// </summary>
public class LerpRotateFromCam : MonoBehaviour
{
    private GameObject cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.Find("SceneCamera");
    }

    void FixedUpdate()
    {
        // The Lerp fraction is deltaTime, so the turn slows as the gap shrinks; at 0.02 s it
        // closes 2% per step.
        gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, cam.transform.rotation, Time.deltaTime);
    }
}
