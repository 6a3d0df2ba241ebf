// Stand-in for the Unity engine (UnityEngine), which can't be had here: joints, which hold their settings.
namespace UnityEngine
{
    public partial class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }

    public partial class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;

        // The engine's default damping; the anchor on the connected body, in its space, taken when it is joined.
        const float Damper = 0.2f;
        Rigidbody m_AnchoredTo;
        Vector3 m_ConnectedAnchor;

        // Physics.Step: pulls this body and the connected one toward the anchor, before the bodies move.
        internal void Pull()
        {
            Rigidbody self = GetComponent<Rigidbody>();
            if (self == null || connectedBody == null) return;
            if (m_AnchoredTo != connectedBody)
            {
                m_AnchoredTo = connectedBody;
                m_ConnectedAnchor = autoConfigureConnectedAnchor ? connectedBody.transform.InverseTransformPoint(self.position) : Vector3.zero;
            }
            Vector3 stretch = connectedBody.transform.TransformPoint(m_ConnectedAnchor) - self.position;
            Vector3 force = spring * stretch - Damper * (self.velocity - connectedBody.velocity);
            self.AddForce(force);
            connectedBody.AddForce(-force);
        }
    }

    public partial class ConfigurableJoint : Joint
    {
    }
}
