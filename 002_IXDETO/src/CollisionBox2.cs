/*
 * Measures the time a body takes between named triggers and exposes it in time for ForceOfValue2.
 * Start triggers reset and start the shared ModernTimer, and finish triggers pause it and store
 * its reading. Trigger objects are matched only by their exact names, and any other name is
 * ignored.
 */
using UnityEngine;

public class CollisionBox2 : MonoBehaviour
{
    public ModernTimer timer;
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "DotStartTrigger")
        {
            timer.Reset();
            timer.Play();
            Debug.Log("Start");
        }

        // time keeps this reading until another finish trigger is entered.
        if(other.gameObject.name == "DotFinishStopTrigger")
        {
            timer.Pause();
            time = timer.CurrentTime;
            Debug.Log($"Время скатывания: {time} ");
            Debug.Log("Finish");
        }

        if (other.gameObject.name == "ColliderVerticalStartTrigger")
        {
            timer.Reset();
            timer.Play();
            Debug.Log("Start");
        }

        if (other.gameObject.name == "ColliderVerticalFinishTrigger")
        {
            timer.Pause();
            time = timer.CurrentTime;
            Debug.Log($"Время скатывания: {time} ");
            Debug.Log("Finish");
        }
    }
}
