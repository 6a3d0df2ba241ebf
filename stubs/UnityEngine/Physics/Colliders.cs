// Stand-in for the Unity engine (UnityEngine), which can't be had here: colliders, held as boxes (and spheres) in their local space.
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        PhysicMaterial m_Material;
        public PhysicMaterial sharedMaterial { get; set; }
        public PhysicMaterial material
        {
            get
            {
                if (m_Material == null) m_Material = sharedMaterial != null ? new PhysicMaterial(sharedMaterial) : new PhysicMaterial();
                return m_Material;
            }
            set { m_Material = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal bool IsLive { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        // The collider's box in the local space of its transform.
        internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

        // World axis-aligned bounds of the local box.
        public Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds box = LocalBox;
                Vector3 c = m.MultiplyPoint3x4(box.center);
                Vector3 e = box.extents;
                Vector3 ext = new Vector3(
                    Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
                    Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
                    Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
                Bounds b = new Bounds(c, Vector3.zero);
                b.extents = ext;
                return b;
            }
        }

        /// <summary>
        /// ClosestPointOnBounds matches Unity. ClosestPoint here also uses the world AABB, while
        /// Unity's works on the collider's real shape, so the two differ for spheres, capsules,
        /// meshes and rotated boxes.
        /// </summary>
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Intersect(ray, maxDistance, out hitInfo);
        }

        // Ray against the local box: the ray is carried into local space with an unscaled direction,
        // so the ray parameter is the world distance.
        internal virtual bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Bounds box = LocalBox;
            for (int i = 0; i < 3; i++)
            {
                // An axis scaled to 0 leaves a flat box, met on its plane: the normal of the other two axes stands in
                // for that axis, so the matrix can be inverted, and the box has no depth along it.
                if (((Vector3)toWorld.GetColumn(i)).sqrMagnitude > 0f) continue;
                Vector3 normal = Vector3.Cross(toWorld.GetColumn((i + 1) % 3), toWorld.GetColumn((i + 2) % 3)).normalized;
                for (int r = 0; r < 3; r++) toWorld[r, i] = normal[r];
                Vector3 flatCenter = box.center, flatSize = box.size;
                flatCenter[i] = 0f;
                flatSize[i] = 0f;
                box = new Bounds(flatCenter, flatSize);
            }
            Matrix4x4 toLocal = toWorld.inverse;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 lo = box.min, hi = box.max;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2)
                {
                    float t = t1; t1 = t2; t2 = t;
                    s = 1f;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                    sign = s;
                }
                if (t2 < tMax) tMax = t2;
            }
            // Rays that start inside a collider don't hit it, as in Unity.
            if (tMin > tMax || tMin < 0f || tMin > maxDistance || axis < 0) return false;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            Vector3 worldNormal = new Vector3(
                toLocal.m00 * n.x + toLocal.m10 * n.y + toLocal.m20 * n.z,
                toLocal.m01 * n.x + toLocal.m11 * n.y + toLocal.m21 * n.z,
                toLocal.m02 * n.x + toLocal.m12 * n.y + toLocal.m22 * n.z).normalized;
            hit = new RaycastHit(this, ray.GetPoint(tMin), worldNormal, tMin);
            return true;
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }

        internal override Bounds LocalBox { get { return new Bounds(center, size); } }
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// The sphere is held as the cube around it, so bounds, ClosestPoint and the step's
        /// contacts treat it as that cube, and its world bounds grow when it is rotated or scaled
        /// unevenly. Unity keeps a true sphere. Raycasts and OverlapSphere here do use the sphere
        /// itself.
        /// </summary>
        internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * (radius * 2f)); } }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            if (q < 0f) return false;
            float disc = b * b - q;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            Vector3 p = ray.GetPoint(t);
            hit = new RaycastHit(this, p, (p - c).normalized, t);
            return true;
        }
    }

    public partial class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        /// <summary>
        /// The capsule is held as a box with no rounded ends, for raycasts as well as contacts;
        /// Unity uses the real capsule shape.
        /// </summary>
        internal override Bounds LocalBox
        {
            get
            {
                Vector3 size = Vector3.one * (radius * 2f);
                size[direction] = Math.Max(height, radius * 2f);
                return new Bounds(center, size);
            }
        }
    }

    public partial class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        internal override Bounds LocalBox
        {
            get
            {
                Mesh mesh = sharedMesh;
                if (mesh == null)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    if (filter != null) mesh = filter.sharedMesh;
                }
                // Raycasts and contacts use the mesh's bounding box rather than its triangles, as
                // Unity would. With no mesh, a unit box is used, whereas Unity's MeshCollider
                // without a mesh collides with nothing.
                if (mesh != null && mesh.bounds.size != Vector3.zero) return mesh.bounds;
                return new Bounds(Vector3.zero, Vector3.one);
            }
        }
    }

    public partial class PhysicMaterial : Object
    {
        public float bounciness;

        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
        internal PhysicMaterial(PhysicMaterial source)
        {
            name = source.name + " (Instance)";
            bounciness = source.bounciness;
        }
    }
}
