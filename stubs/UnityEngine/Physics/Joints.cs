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
    }

    public partial class ConfigurableJoint : Joint
    {
    }
}
