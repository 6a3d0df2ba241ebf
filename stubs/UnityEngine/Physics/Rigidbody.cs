// Stand-in for the Unity engine (UnityEngine), which can't be had here: Rigidbody, moved by Physics.Step each fixed step.
using System;

namespace UnityEngine
{
    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public RigidbodyConstraints constraints { get; set; }
        /// <summary>
        /// Both are only stored here and the step ignores them, unlike Unity, whose physics uses
        /// them to choose how collisions are found and how the drawn pose is smoothed.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }

        bool m_HasCenterOfMass;
        Vector3 m_CenterOfMass;
        /// <summary>
        /// Only Sleep sets this, and WakeUp or a force clears it, so a body here never falls asleep
        /// at rest, unlike Unity, which puts it to sleep once its energy drops below a threshold.
        /// </summary>
        bool m_Sleeping;
        // Forces gathered since the last step: accelerations, and velocity changes applied at once.
        Vector3 m_Accel;
        Vector3 m_DeltaV;
        Vector3 m_AngAccel;
        Vector3 m_DeltaW;
        bool m_HasMovePosition;
        Vector3 m_MovePosition;
        bool m_HasMoveRotation;
        Quaternion m_MoveRotation;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) constraints |= RigidbodyConstraints.FreezeRotation;
                else constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        // Local centre of mass: the middle of the attached colliders unless set.
        public Vector3 centerOfMass
        {
            get
            {
                if (m_HasCenterOfMass) return m_CenterOfMass;
                // Only one collider's bounds centre counts here, unlike Unity, which works the
                // centre out from the shapes of all attached colliders.
                Collider c = GetComponent<Collider>();
                return c != null ? transform.InverseTransformPoint(c.bounds.center) : Vector3.zero;
            }
            set
            {
                m_CenterOfMass = value;
                m_HasCenterOfMass = true;
            }
        }
        public void ResetCenterOfMass() { m_HasCenterOfMass = false; }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        // Principal moments of a solid box the size of the collider, in the body's local axes.
        public Vector3 inertiaTensor
        {
            // Read-only here and built from one collider's box (a unit cube without one), unlike
            // Unity, where the tensor can be set and comes from all the colliders' shapes.
            get
            {
                Collider c = GetComponent<Collider>();
                Vector3 s = Vector3.one;
                if (c != null)
                {
                    s = Vector3.Scale(c.LocalBox.size, transform.lossyScale);
                    s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                }
                float k = mass / 12f;
                return new Vector3(k * (s.y * s.y + s.z * s.z), k * (s.x * s.x + s.z * s.z), k * (s.x * s.x + s.y * s.y));
            }
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Accel += force / mass; break;
                case ForceMode.Acceleration: m_Accel += force; break;
                case ForceMode.Impulse: m_DeltaV += force / mass; break;
                case ForceMode.VelocityChange: m_DeltaV += force; break;
            }
            WakeUp();
        }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_AngAccel += ApplyInverseInertia(torque); break;
                case ForceMode.Acceleration: m_AngAccel += torque; break;
                case ForceMode.Impulse: m_DeltaW += ApplyInverseInertia(torque); break;
                case ForceMode.VelocityChange: m_DeltaW += torque; break;
            }
            WakeUp();
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        public void MovePosition(Vector3 position)
        {
            m_MovePosition = position;
            m_HasMovePosition = true;
        }
        public void MoveRotation(Quaternion rot)
        {
            m_MoveRotation = rot;
            m_HasMoveRotation = true;
        }

        public void Sleep()
        {
            m_Sleeping = true;
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() { return m_Sleeping; }

        // Torque to angular acceleration through the box inertia, in the body's axes.
        Vector3 ApplyInverseInertia(Vector3 torque)
        {
            Quaternion rot = transform.rotation;
            Vector3 local = Quaternion.Inverse(rot) * torque;
            Vector3 inertia = inertiaTensor;
            local = new Vector3(
                inertia.x > 0f ? local.x / inertia.x : 0f,
                inertia.y > 0f ? local.y / inertia.y : 0f,
                inertia.z > 0f ? local.z / inertia.z : 0f);
            return rot * local;
        }

        internal void Integrate(float dt)
        {
            if (m_HasMovePosition)
            {
                transform.position = m_MovePosition;
                m_HasMovePosition = false;
            }
            if (m_HasMoveRotation)
            {
                transform.rotation = m_MoveRotation;
                m_HasMoveRotation = false;
            }
            if (isKinematic || m_Sleeping)
            {
                ClearForces();
                return;
            }
            Vector3 v = velocity + m_DeltaV + m_Accel * dt;
            if (useGravity) v += Physics.gravity * dt;
            v *= Mathf.Clamp01(1f - drag * dt);
            Vector3 w = angularVelocity + m_DeltaW + m_AngAccel * dt;
            w *= Mathf.Clamp01(1f - angularDrag * dt);
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            ClearForces();

            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            velocity = v;
            angularVelocity = w;

            if (v != Vector3.zero) transform.position += v * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f)
            {
                Vector3 pivot = worldCenterOfMass;
                Quaternion turn = Quaternion.AngleAxis(angle, w);
                transform.rotation = turn * transform.rotation;
                transform.position = pivot + turn * (transform.position - pivot);
            }
        }

        void ClearForces()
        {
            m_Accel = Vector3.zero;
            m_DeltaV = Vector3.zero;
            m_AngAccel = Vector3.zero;
            m_DeltaW = Vector3.zero;
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2,
        ContinuousSpeculative = 3
    }

    public enum RigidbodyInterpolation
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }
}
