/*
 * Outside iOS and Android players, attaches a copy of the "ObjectLight" resource prefab as a child
 * at this object's local origin. The prefab is loaded once and shared through a static field.
 */
using UnityEngine;

public class AddPointLightPrefab : MonoBehaviour
{
    private static GameObject lightPrefab;
    void Start ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return;
        }

        if (lightPrefab == null)
        {
            lightPrefab = Resources.Load("ObjectLight") as GameObject ;
        }

        GameObject myLightObject = (GameObject) GameObject.Instantiate(lightPrefab);
        myLightObject.name = "ObjectLight";
        myLightObject.transform.parent = transform;
        myLightObject.transform.localPosition = Vector3.zero;
    }
}
