using System;
using UnityEngine;

  /**
    Use mousewheel to zoom in and out
    Move mouse while right button is pressed to adjust Polar Angle (camera rotation about forward vector of target) and Elevation (camera from the ground)
    Rotate and Zoom sensitivity can be adjusted
    Zoom range can be adjusted
    Vertical orbit can be limited
 */

  public class MouseOrbitWithWheelZoom : MonoBehaviour
  {
    public Transform Target;
    public float Distance = 10.0f;
    public float MinDistance = 0.5f;
    public float MaxDistance = 50.0f;
    public float ScrollFactor = 3f;
    public float InitialAngleX;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float InitialAnbleY = 45f;
    public Func<float> MouseScrollSource = IXDETO.DefaultMouseFunctions.DefaultMouseScrollSource;
    public Func<float> MouseXSource = IXDETO.DefaultMouseFunctions.DefaultMouseXSource;
    public Func<float> MouseYSource = IXDETO.DefaultMouseFunctions.DefaultMouseYSource;

    private float x = 0.0f;
    private float y = 0.0f;

    public float X
    {
      get { return x; }
    }

    public float Y
    {
      get { return y; }
    }

    public void ResetSourcesToDefault()
    {
      MouseScrollSource = IXDETO.DefaultMouseFunctions.DefaultMouseScrollSource;
      MouseXSource = IXDETO.DefaultMouseFunctions.DefaultMouseXSource;
      MouseYSource = IXDETO.DefaultMouseFunctions.DefaultMouseYSource;
    }

    /// <summary>
    /// Brings the angle back by at most one turn and then clamps it; a single step is enough
    /// because y is clamped every frame.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
      if (angle < -360F)
        angle += 360F;
      if (angle > 360F)
        angle -= 360F;
      return Mathf.Clamp(angle, min, max);
    }

    // Use this for initialization
    void Start()
    {
      x = InitialAngleX;
      y = InitialAnbleY;

      gameObject.AddComponent<IXDETO.ZoomDispatcher.MouseOrbitWithWheelZoomPriority>();

      // Make the rigid body not change rotation
      if (GetComponent<Rigidbody>() != null)
        GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
      if (Target)
      {
        // Mouse Wheel Zoom IN / OUT
        Distance -= MouseScrollSource() * ScrollFactor;
        Distance = Mathf.Clamp(Distance, MinDistance, MaxDistance);

        RaycastHit hit;
        // Only colliders on the "LabCollider" layer can pull the camera closer.
        var yourMask = LayerMask.GetMask("LabCollider");

        float myDistance = Distance;
        // The ray runs backwards from the target along the current view for up to MaxDistance; on
        // a hit the camera stops at the hit point for this frame, and the stored Distance stays
        // unchanged.
        if (Physics.Raycast(Target.position, -transform.forward, out hit, MaxDistance, yourMask))
        {
          myDistance = Mathf.Clamp(myDistance, MinDistance, hit.distance);
        }

        // Mouse Button Orbit
        if (Input.GetMouseButton(1))
        {
          x += MouseXSource() * xSpeed;
          y -= MouseYSource() * ySpeed;
        }

        // Only the vertical angle is limited; x can grow without limit.
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        // Quaternion
        Quaternion rotationWithVerticalBorder = Quaternion.Euler(y, x, 0);
        // The camera sits myDistance behind the target along the rotated -Z axis, for example 10
        // units back and tilted 45° up with the default values.
        Vector3 newPosition = rotationWithVerticalBorder * new Vector3(0.0f, 0.0f, -myDistance) + Target.position;

        transform.rotation = rotationWithVerticalBorder;
        transform.position = newPosition;
      }
    }
  }
