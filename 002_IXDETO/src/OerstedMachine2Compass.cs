/*
 * Aims the compass arrow every frame: in natural mode at a north marker fixed in the world,
 * otherwise at syntheticPolar turned by the angle from SetPlus, SetMinus or SetStandart. Target
 * points are taken in the compass's local space with the arrow's own z, so the arrow turns within
 * its plane.
 */
using UnityEngine;

public class OerstedMachine2Compass : MonoBehaviour
{
    public Transform arrow;

    GameObject northPolar;//Северный полюс магнита

    public GameObject syntheticPolar;//Синтетический полюс магнита (элктрон или позитрон)

    GameObject A;
    GameObject B;

    public Vector3 factor;

    //На какой угол нужно повернуть стрелку
    private float compassAngleRotation;
    public bool naturalPolar = true;
    // Use this for initialization
    void Start()
    {
        // The marker is placed relative to the compass and then unparented, so north stays put as
        // the compass moves or turns.
        northPolar = new GameObject("northPolar");
        northPolar.transform.parent = transform;
        northPolar.transform.localPosition = new Vector3(1, 0, 0.5f);
        northPolar.transform.parent = null;

        A = new GameObject("A");
        A.transform.parent = transform;

        B = new GameObject("B");
        B.transform.parent = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (naturalPolar)
        {
            Vector3 vec = transform.InverseTransformPoint(northPolar.transform.position);
            vec.z = arrow.transform.localPosition.z;
            arrow.transform.LookAt(transform.TransformPoint(vec));
        }
        else
        {
            if (syntheticPolar != null)
            {
                Vector3 vec = transform.InverseTransformPoint(syntheticPolar.transform.position);
                vec.z = arrow.transform.localPosition.z;

                A.transform.localPosition = arrow.transform.localPosition;

                // An angle of ±90 makes the arrow point across the line to the pole instead of at
                // it; 0 points straight at it.
                B.transform.localPosition = RotateVector2D(vec, compassAngleRotation);

                arrow.transform.LookAt(B.transform);
            }
        }
    }

    Vector3 RotateVector2D(Vector3 oldDirection, float angle)
    {
        // Standard rotation in the x-y plane with the angle in degrees: (1, 0, z) turned by 90
        // gives (0, 1, z).
        float x = Mathf.Cos(angle * Mathf.Deg2Rad) * oldDirection.x - Mathf.Sin(angle * Mathf.Deg2Rad) * oldDirection.y;
        float y = Mathf.Sin(angle * Mathf.Deg2Rad) * oldDirection.x + Mathf.Cos(angle * Mathf.Deg2Rad) * oldDirection.y;
        float z = oldDirection.z;
        return new Vector3(x, y, z);
    }
    public void SetPlus()
    {
        compassAngleRotation = -90;
    }

    public void SetMinus()
    {
        compassAngleRotation = 90;
    }

    public void SetStandart()
    {
        compassAngleRotation = 0;
    }

}
