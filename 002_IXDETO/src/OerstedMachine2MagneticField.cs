/*
 * Raises an event when the compass comes within distance of this object and another when it
 * leaves, once per crossing. Distance is measured in the compass's local space from the arrow to
 * this object, with the arrow's z substituted so only in-plane distance counts.
 */
using UnityEngine;

public class OerstedMachine2MagneticField : MonoBehaviour
{
    public System.Action onCompassMoveInField = () => { };
    public System.Action onCompassMoveOutField = () => { };

    public OerstedMachine2Compass compass;

    public float distance = 3f;
    public float currentDistance = 0;

    private bool compassInField = false;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (compass != null)
        {
            Vector3 local = compass.transform.InverseTransformPoint(transform.position);
            local.z = compass.arrow.transform.localPosition.z;
            currentDistance = Vector3.Distance(compass.arrow.transform.localPosition, local);

            // At exactly distance neither branch runs, so the state holds.
            if (currentDistance < distance && !compassInField)
            {
                onCompassMoveInField();
                compassInField = true;
            }

            if (currentDistance > distance && compassInField)
            {
                onCompassMoveOutField();
                compassInField = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // These trigger events bypass compassInField, so they can repeat events the distance check
        // has already raised.
        if (other.name == "compas")
        {
            onCompassMoveInField();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "compas")
        {
            onCompassMoveOutField();
        }
    }
}
