using UnityEngine;

public class Demo_07_AC :Demo
{
    public ParticleEmitter s;
    public ParticleSystem p;

	// Use this for initialization
	void Start ()
	{
        // Both emitters start off. activateSmoke bursts 1000 legacy particles once and turns on
        // continuous emission.
        p.enableEmission = false;
        s.emit = false;
	}
    void activateSmoke()
    {
        s.Emit(1000);
        p.enableEmission = true;
    
    }

    void deactivateSmoke()
    {
        p.enableEmission = false;
    }
	// Update is called once per frame
	void Update ()
	{
	}
      public void StartScene()
    {
        GetComponent<Animation>().Play();
    }
}
