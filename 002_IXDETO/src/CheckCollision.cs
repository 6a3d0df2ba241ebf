/*
 * Runs the action delegate when this object collides with, or enters the trigger of, any object in
 * targetObjects. Each target's GameObject is compared with the one touched.
 */
using UnityEngine;

public class CheckCollision : MonoBehaviour
{
    public Action action;
    public Transform[] targetObjects;

    // Use this for initialization
    void Start ()
    {
    
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (var target in targetObjects)
        {
            // Each comparison is wrapped separately, so an exception on one entry moves on to the
            // next. The break makes action run at most once per contact, even if a target is
            // listed twice.
            try
            {
                if (target.gameObject == collision.gameObject)
                {
                    action();
                    break;
                }
            }
            catch
            {
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        foreach (var target in targetObjects)
        {
            try
            {
                if (other.gameObject == target.gameObject)
                {
                    action();
                    break;
                }
            }
            catch
            {
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
    
    }

    public delegate void Action();
}
