/*
 * Simulates buoyancy for a body lowered into water. Below the water level it lifts the rigidbody,
 * damps its motion and turns it toward its parent's up axis, while two arrows show gravity and the
 * buoyant force. Above the level both arrows are hidden and no force is added. The water height is
 * read once in Start from WaterLevel's local y and compared with this object's local y.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class L0708_Floater : MonoBehaviour
{
    public GameObject WaterLevel;
    private float waterLevel;
    public float StartMass;
    //массовый шаг по умолчанию.
    public float massStep =  0.01f;
    public float ObjectHeight = 0.02f;
    public float LiquidDensity = 1.0f;
    public float Volume = 100.0f;
    public float MoveViscosity = 2.0f;
    public float RotateViscosity = 0.01f;
    public float AlignmentFactor=20;
    public float ArrowsScaleFactor=0.001f;

    public ArrowSetPosition GravityForce;
    public ArrowSetPosition ArchimForce;

    public int buttonWidth = 116;
    public int buttonHeight = 20;
    public int horSpace = 10;
    public int vertSpace = 10;
    public int menuWidht = 116;
    public int menuHeight = 110;

    private void Start()
    {
        waterLevel = WaterLevel.transform.localPosition.y;
        StartMass = GetComponent<Rigidbody>().mass;
        GravityForce.gameObject.SetActive(false);
        ArchimForce.gameObject.SetActive(false);
    }
    void FixedUpdate () 
    {
        //проверка не достиг ли объект поверхности воды, если нет надо убрать отображения силы архимеда.
        if (gameObject.transform.localPosition.y >= waterLevel)
        {
            GravityForce.gameObject.SetActive(false);
            ArchimForce.gameObject.SetActive(false);

            return;
        }

        GravityForce.gameObject.SetActive(true);
        ArchimForce.gameObject.SetActive(true);

        




        // Partial immersion scales the lift by depth over ObjectHeight: depth 0.01 with
        // ObjectHeight 0.02 gives half of LiquidDensity * Volume * g.
        if (waterLevel - gameObject.transform.localPosition.y < ObjectHeight)
        {
            GetComponent<Rigidbody>().AddForce(-Physics.gravity * LiquidDensity * Volume * ((waterLevel - gameObject.transform.localPosition.y) / ObjectHeight));
            ArchimForce.SetNewPosition(transform.position, transform.position - Physics.gravity * LiquidDensity * Volume * ((waterLevel - gameObject.transform.localPosition.y) / ObjectHeight) * ArrowsScaleFactor);
        }
		else
		{
		    // Fully submerged, the lift is the full constant force, opposite to gravity.
		    GetComponent<Rigidbody>().AddForce(-Physics.gravity * LiquidDensity *Volume);
            ArchimForce.SetNewPosition(transform.position, transform.position-Physics.gravity * LiquidDensity * Volume * ArrowsScaleFactor);
		}
        // Arrow lengths are force vectors times ArrowsScaleFactor; the gravity arrow uses the
        // current mass, so it changes whenever the mass is edited.
        GravityForce.SetNewPosition(transform.position, transform.position + Physics.gravity * GetComponent<Rigidbody>().mass * ArrowsScaleFactor);

        // Drag proportional to linear and angular velocity lets the body settle instead of
        // oscillating.
        GetComponent<Rigidbody>().AddForce(-GetComponent<Rigidbody>().velocity * MoveViscosity, ForceMode.Force);
        GetComponent<Rigidbody>().AddTorque(-GetComponent<Rigidbody>().angularVelocity * RotateViscosity, ForceMode.Force);


        // Torque along the cross product of this body's up and the parent's up turns the body
        // toward the parent's orientation; the cross product is zero once they align.
        Vector3 controllPosition = transform.parent.rotation * Vector3.up;

        Vector3 cross = Vector3.Cross(transform.rotation * Vector3.up, controllPosition);
        GetComponent<Rigidbody>().AddTorque(cross * AlignmentFactor);
        Debug.DrawRay(transform.position, cross);
    }
}
