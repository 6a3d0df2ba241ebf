/*
 * Holds a Skybox material set in the Inspector; as written, none of its methods change
 * RenderSettings.
 */
using UnityEngine;

public class SetDefaultSkyboxIfNull : MonoBehaviour
{
    public Material Skybox;

    // Use this for initialization
    void Start()
    {
    }

    void OnLevelWasLoaded()
    {
    }

    void SetSkybox()
    {
        if (RenderSettings.skybox == null)
        {
        }
    }
}
