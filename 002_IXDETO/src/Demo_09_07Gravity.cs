using UnityEngine;

/// <summary>
/// Points global gravity along this object's LocalGravity, so rotating the object turns gravity for
/// the whole scene.
/// </summary>
public class Demo_09_07Gravity : MonoBehaviour {

    public Vector3 LocalGravity;
    private Vector3 _defaultGravity;
    // Use this for initialization
    void Start()
    {
        _defaultGravity = Physics.gravity;

        // Physics.gravity is global and outlives the scene, so it is restored when a level loads.
        MonoSingleton<CallbackDelegates>.instance.LevelWasLoadedEvent += () =>
        {
            Physics.gravity = _defaultGravity;
        };
    }

    // Update is called once per frame
    void Update ()
    {
        Physics.gravity = transform.TransformVector(LocalGravity);
	}
}
