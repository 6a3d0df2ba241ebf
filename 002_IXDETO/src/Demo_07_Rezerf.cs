/*
 * Particle-flow scene controller: Start turns off emission on every pflow system and finds this
 * object's ObjectSwitcher, StartScene turns emission back on, and NextStage advances the switcher.
 */
using UnityEngine;

public class Demo_07_Rezerf : Demo
{
    public ParticleSystem[] pflow;

    private ObjectSwitcher scene;
	void Start ()
    {
        foreach (var item in pflow)
        {
            item.enableEmission = false;
        }

        scene = gameObject.GetComponent<ObjectSwitcher>();
    }


    public void StartScene()
    {
        foreach (var item in pflow)
        {
            item.enableEmission = true;
        }
    }

    public void NextStage()
    {
        scene.ActivateNext();
    }

   
}
