// Stand-in for the Unity engine (UnityEngine), which can't be had here: what CreatePrimitive puts on a primitive (by type name, as the other parts supply them).
namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal static void DressPrimitive(GameObject g, PrimitiveType type)
        {
            string collider;
            switch (type)
            {
                case PrimitiveType.Sphere: collider = "UnityEngine.SphereCollider"; break;
                case PrimitiveType.Capsule:
                case PrimitiveType.Cylinder: collider = "UnityEngine.CapsuleCollider"; break;
                case PrimitiveType.Cube: collider = "UnityEngine.BoxCollider"; break;
                default: collider = "UnityEngine.MeshCollider"; break;
            }
            foreach (string name in new[] { "UnityEngine.MeshFilter", "UnityEngine.MeshRenderer", collider })
            {
                System.Type t = typeof(EngineHost).Assembly.GetType(name);
                if (t != null)
                {
                    g.AddComponent(t);
                }
            }
        }
    }
}
