/*
 * Switches the scene's default reflection between a custom cubemap while AR is active and the
 * skybox otherwise. It reapplies this whenever CamManager signals an AR system change.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SetReflectionARMode : MonoBehaviour {
    public Cubemap reflection;


    // Use this for initialization
    void Start() {
        // Subscribes before the first call so later changes are followed too; OnDestroy removes
        // the handler from CamManager's event.
        CamManager.OnARSystemChange += SetReflection;
        SetReflection();
    }

    void SetReflection()
    {
        if (CamManager.ARActive)
        {
            RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
            RenderSettings.customReflection = reflection;
        }
        else
        {
            RenderSettings.defaultReflectionMode = DefaultReflectionMode.Skybox;
            RenderSettings.customReflection = null;
        }
    }

    void OnDestroy()
    {
        CamManager.OnARSystemChange -= SetReflection;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
