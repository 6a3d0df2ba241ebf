using UnityEngine;

public class GuidanceSystem : MonoBehaviour
{
    public GameObject AimObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns the forward axis toward AimObject every frame. AimObject must be set.
        transform.LookAt(AimObject.transform);
    }
}
