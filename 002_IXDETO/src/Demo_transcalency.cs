/*
 * Holds a flame effect off at start, with light, emitters and autoplay disabled and the idle clip
 * playing; Exec switches light and emitters on and plays the work clip.
 */
using UnityEngine;

public class Demo_transcalency : MonoBehaviour
{
    public ParticleEmitter[] flame_element;
    public Light flame_light;
    public string work_animation = "Take 001";
    public string idle_animation = "idle";


    public void Start()
    {
        flame_light.enabled = false;
        GetComponent<Animation>().playAutomatically = false;
        foreach (var s in flame_element)
        {
            s.emit = false;
        }
        GetComponent<Animation>().Play(idle_animation);
    }


    public void Exec()
    {
        flame_light.enabled = true;
        foreach (var s in flame_element)
        {
            s.emit = true;
        }
        GetComponent<Animation>().Play(work_animation);
    }

}
