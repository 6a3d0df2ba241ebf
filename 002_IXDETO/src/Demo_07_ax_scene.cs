/*
 * Plays animation clips and fires particle bursts: Start stops continuous emission on every legacy
 * emitter, and StartScene plays the clip named by animName.
 */
using UnityEngine;

public class Demo_07_ax_scene : Demo
{
    public ParticleEmitter[] emit;

    public string animName = "start";
    public string idleAnim = "idle";

    void Start()
    {
        foreach (var item in emit)
        {
            item.emit = false;
        }
    }

    void PlayAnim(string name)
    {
        GetComponent<Animation>().Play(name);
    }

    void Pulse()
    {
        foreach (var item in emit)
        {
            // Integer Random.Range excludes its upper bound, so each burst is 20 to 39 particles.
            item.Emit(Random.Range(20, 40));
        }
    }

    public void StartScene()
    {
        GetComponent<Animation>().Play(animName);
    }
}
