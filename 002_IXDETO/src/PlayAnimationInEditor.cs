/*
 * Runs in edit mode as well as play mode. Setting Play starts the named clip once. Every frame,
 * the clip's time is set to RealTime.time.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayAnimationInEditor : MonoBehaviour
{
    public bool Play;
    public string AnimationName;
    void Start()
    { }

    void Update()
    {
        if (Play)
        {
            Play = false;
            GetComponent<Animation>().Play(AnimationName);
        }
        GetComponent<Animation>()[AnimationName].time = RealTime.time;
    }
}
