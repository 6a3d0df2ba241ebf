/*
 * Times a body between named trigger objects on a shared ModernTimer. Entering a start trigger
 * resets and starts the timer, and entering a finish trigger pauses it and copies the elapsed time
 * into time, which ForceOfValue reads. Two start/finish pairs are matched by exact object name,
 * and any other trigger is ignored.
 */
using UnityEngine;

public class CollisionBox : MonoBehaviour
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
        if (other.gameObject.name == "DotStartTrigger")
        {
            timer.Reset();
            timer.Play();
            Debug.Log("Start");
        }

        // time keeps this reading until another finish trigger is entered.
        if (other.gameObject.name  == "DotFinishStopTrigger")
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
