/*
 * Watches colliders entering and leaving this object's trigger, matching them by exact GameObject
 * name. Either trigger sets angleBool on the linked СoilEngine. Entering the exit trigger or
 * leaving the enter trigger also resets angleRage to 0.
 */
using UnityEngine;

public class TriggerClass : MonoBehaviour
{
    public СoilEngine coilEngine;

    void OnTriggerEnter(Collider other)
    {
        // Renaming these scene objects stops the matching. Unity raises these callbacks only when
        // one of the two objects has a Rigidbody.
        if (other.name == "EnterArrowAnimationTrigger")
        {
            coilEngine.angleBool = true;
            Debug.Log(coilEngine.angleRage);
            Debug.Log("Вошел в EnterArrowAnimationTrigger");
        }

        if (other.name == "ExitArrowAnimationTrigger")
        {
            coilEngine.angleRage = 0;
            coilEngine.angleBool = true;
            Debug.Log("Вошел в ExitArrowAnimationTrigger");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "ExitArrowAnimationTrigger")
        {
            coilEngine.angleBool = true;
            Debug.Log("Вышел в ExitArrowAnimationTrigger");
        }

        if (other.name == "EnterArrowAnimationTrigger")
        {
            coilEngine.angleRage = 0;
            coilEngine.angleBool = true;
            Debug.Log("Вышел в EnterArrowAnimationTrigger");
        }
    }
}
