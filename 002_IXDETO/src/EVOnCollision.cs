/*
 * Fires the shared event callbacks when a collision begins with any GameObject listed in Targets;
 * collisions with anything else are ignored.
 */
using UnityEngine;

public class EVOnCollision : EVType
{
    public Transform[] Targets;

    void Start()
    {

    }
    void OnCollisionEnter(Collision collision)
    {
        if (Targets != null)
            foreach (Transform trans in Targets)
            {
                if (trans.gameObject == collision.gameObject)
                {
                    EventOccurred();
                    break;
                }
            }
    }
}
