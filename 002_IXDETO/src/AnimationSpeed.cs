/*
 * Sets the playback speed of each listed animation clip at start, optionally starting it at its
 * end, and can destroy the object once playback finishes.
 */
using UnityEngine;

public class AnimationSpeed : MonoBehaviour
{
    public float animationSpeed = 1.0f;
    public bool inversePlayBack = false;
    public string[] applyToAnimation;
    public bool destroyOnFinish;
    private bool startTrigger;
	// Use this for initialization
	void Start ()
	{
        foreach (string t in applyToAnimation)
        {
            if (inversePlayBack)
            {
                // With inversePlayBack the clip's time is set to its length, so playback starts
                // from its last frame.
                this.GetComponent<Animation>()[t].time = this.GetComponent<Animation>()[t].length;
            }
            this.GetComponent<Animation>()[t].speed = animationSpeed;
        }

	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Destruction waits until no clip is playing, and does not happen while inversePlayBack is
	    // set.
	    if (destroyOnFinish)
            if (!this.GetComponent<Animation>().isPlaying)
                if (!inversePlayBack)
                    Destroy(gameObject);
	}

    public void DestroyGo()
    {
        Destroy(gameObject);
    }
}
