// Stand-in for the Unity engine (UnityEngine), which can't be had here: Physics queries and the fixed step
// (rigidbody motion, plain box contacts, trigger and collision messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        // Closing speeds below this don't bounce.
        const float bounceThreshold = 2f;

        static readonly HashSet<long> ignoredPairs = new HashSet<long>();
        // Pairs touching at the last step, with whether they touch as a trigger.
        static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        class Contact
        {
            public Collider a;
            public Collider b;
            public bool trigger;
        }

        static long PairKey(Collider a, Collider b)
        {
            int ia = a.GetInstanceID(), ib = b.GetInstanceID();
            if (ia > ib)
            {
                int t = ia; ia = ib; ib = t;
            }
            return ((long)ia << 32) ^ (uint)ib;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore) ignoredPairs.Add(PairKey(collider1, collider2));
            else ignoredPairs.Remove(PairKey(collider1, collider2));
        }

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            ignoredPairs.Clear();
            contacts.Clear();
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.IsLive) list.Add(c);
            }
            return list;
        }

        static bool Queryable(Collider c, int layerMask, QueryTriggerInteraction triggers)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            // UseGlobal always lets triggers be hit here. That matches Unity's default, but
            // Unity's global queriesHitTriggers setting can turn it off, and no such switch is
            // read here.
            if (c.isTrigger)
            {
                if (triggers == QueryTriggerInteraction.Ignore) return false;
            }
            return true;
        }

        // ---- Raycasts ----

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return RaycastAll(origin, direction, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Ray ray = new Ray(origin, direction);
            List<RaycastHit> hits = new List<RaycastHit>();
            if (ray.direction == Vector3.zero) return hits.ToArray();
            foreach (Collider c in LiveColliders())
            {
                RaycastHit hit;
                if (Queryable(c, layerMask, queryTriggerInteraction) && c.Intersect(ray, maxDistance, out hit)) hits.Add(hit);
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray)
        {
            RaycastHit hit;
            return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, DefaultRaycastLayers);
        }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        // ---- Overlaps ----

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers, QueryTriggerInteraction.UseGlobal); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask, QueryTriggerInteraction.UseGlobal); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                if (!Queryable(c, layerMask, queryTriggerInteraction)) continue;
                SphereCollider s = c as SphereCollider;
                // Only sphere colliders are tested by their true shape. Every other collider
                // counts as touched once the sphere reaches its world AABB, whereas Unity tests
                // the real shape, so box corners after rotation and capsule or mesh boxes report
                // overlaps that Unity would not.
                bool touches = s != null
                    ? (s.WorldCenter - position).magnitude <= s.WorldRadius + radius
                    : c.bounds.SqrDistance(position) <= radius * radius;
                if (touches) found.Add(c);
            }
            return found.ToArray();
        }

        // ---- The fixed step ----

        // Called by the player loop after each FixedUpdate pass.
        internal static void Step(float fixedDeltaTime)
        {
            // Only SpringJoint is simulated. Other joints, such as ConfigurableJoint, hold their
            // settings and constrain nothing, unlike in Unity.
            foreach (SpringJoint joint in Object.FindObjectsOfType<SpringJoint>())
            {
                joint.Pull();
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Integrate(fixedDeltaTime);
            }

            List<Collider> colliders = LiveColliders();
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            List<Contact> entered = new List<Contact>();
            List<Contact> stayed = new List<Contact>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // As in Unity: at least one side has a rigidbody, and parts of one body don't touch each other.
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    long key = PairKey(a, b);
                    if (ignoredPairs.Contains(key)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !IsDynamic(ra) && !IsDynamic(rb)) continue;
                    // Touching is decided only by world AABBs overlapping, so rotated boxes,
                    // spheres, capsules and meshes collide wherever their boxes meet; Unity's
                    // physics tests the real shapes.
                    if (!a.bounds.Intersects(b.bounds)) continue;

                    Contact contact;
                    if (contacts.TryGetValue(key, out contact) && contact.trigger == trigger)
                    {
                        contacts.Remove(key);
                        stayed.Add(contact);
                    }
                    else
                    {
                        contact = new Contact { a = a, b = b, trigger = trigger };
                        entered.Add(contact);
                    }
                    now[key] = contact;
                    if (!trigger) Separate(a, b, ra, rb);
                }
            }
            // What was touching and no longer does (still alive) leaves.
            List<Contact> exited = new List<Contact>();
            foreach (Contact c in contacts.Values)
            {
                if (c.a.IsLive && c.b.IsLive) exited.Add(c);
            }
            contacts = now;

            foreach (Contact c in entered) Send(c, "Enter");
            foreach (Contact c in stayed) Send(c, "Stay");
            foreach (Contact c in exited) Send(c, "Exit");
        }

        static bool IsDynamic(Rigidbody body) { return body != null && !body.isKinematic; }

        static void Send(Contact c, string phase)
        {
            if (c.trigger)
            {
                SendTo(c.a, "OnTrigger" + phase, c.b);
                SendTo(c.b, "OnTrigger" + phase, c.a);
            }
            else
            {
                SendTo(c.a, "OnCollision" + phase, MakeCollision(c.a, c.b));
                SendTo(c.b, "OnCollision" + phase, MakeCollision(c.b, c.a));
            }
        }

        // To the collider's object and to its rigidbody's object when that is another one.
        static void SendTo(Collider self, string message, object value)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            self.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        static Collision MakeCollision(Collider self, Collider other)
        {
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs != null ? rs.velocity : Vector3.zero;
            Vector3 vo = ro != null ? ro.velocity : Vector3.zero;
            Bounds bs = self.bounds, bo = other.bounds;
            // Each collision carries one contact point, at the centre of the two boxes' overlap,
            // with a normal along a world axis; Unity reports the actual contact points of the
            // shapes, often several.
            Vector3 lo = Vector3.Max(bs.min, bo.min), hi = Vector3.Min(bs.max, bo.max);
            Vector3 point = (lo + hi) * 0.5f;
            Vector3 normal = ContactNormal(bo, bs);
            Vector3 depth = hi - lo;
            float separation = -Math.Min(Math.Abs(depth.x), Math.Min(Math.Abs(depth.y), Math.Abs(depth.z)));
            ContactPoint cp = new ContactPoint(point, normal, self, other, separation);
            return new Collision(other, ro, vs - vo, new[] { cp });
        }

        // Normal pointing from box "from" towards box "to", along the axis of least overlap.
        static Vector3 ContactNormal(Bounds from, Bounds to)
        {
            Vector3 overlap = Vector3.Min(from.max, to.max) - Vector3.Max(from.min, to.min);
            Vector3 d = to.center - from.center;
            int axis = 0;
            for (int i = 1; i < 3; i++)
            {
                if (overlap[i] < overlap[axis]) axis = i;
            }
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] >= 0f ? 1f : -1f;
            return n;
        }

        // Pushes dynamic bodies out of each other along the axis of least overlap and
        // takes away the speed towards each other (bounced by the materials' bounciness).
        static void Separate(Collider a, Collider b, Rigidbody ra, Rigidbody rb)
        {
            // Unlike Unity's solver, this moves transform positions directly, pushes along one
            // world axis only, and changes linear velocity only: there is no friction, no spin and
            // no rotation from off-centre hits.
            bool da = IsDynamic(ra), db = IsDynamic(rb);
            if (!da && !db) return;
            Bounds ba = a.bounds, bb = b.bounds;
            Vector3 overlap = Vector3.Min(ba.max, bb.max) - Vector3.Max(ba.min, bb.min);
            Vector3 n = ContactNormal(ba, bb);
            float depth = Vector3.Dot(overlap, new Vector3(Math.Abs(n.x), Math.Abs(n.y), Math.Abs(n.z)));
            float share = da && db ? 0.5f : 1f;
            if (da) ra.transform.position -= n * depth * share;
            if (db) rb.transform.position += n * depth * share;

            Vector3 va = da ? ra.velocity : Vector3.zero, vb = db ? rb.velocity : Vector3.zero;
            float closing = Vector3.Dot(va - vb, n);
            if (closing <= 0f) return;
            float bounce = 0.5f * (Bounciness(a) + Bounciness(b));
            if (closing < bounceThreshold) bounce = 0f;
            float ma = da ? ra.mass : float.PositiveInfinity, mb = db ? rb.mass : float.PositiveInfinity;
            float inv = (da ? 1f / ma : 0f) + (db ? 1f / mb : 0f);
            float impulse = (1f + bounce) * closing / inv;
            if (da) ra.velocity = va - n * (impulse / ma);
            if (db) rb.velocity = vb + n * (impulse / mb);
        }

        static float Bounciness(Collider c)
        {
            // Only sharedMaterial is read, so the copy made through Collider.material has no
            // effect on bouncing here, while Unity simulates with the instance that property
            // assigns. Averaging the two values matches only Unity's default bounce combine mode.
            PhysicMaterial m = c.sharedMaterial;
            return m != null ? m.bounciness : 0f;
        }
    }

    public partial struct RaycastHit
    {
        Collider m_Collider;
        Vector3 m_Point;
        Vector3 m_Normal;
        float m_Distance;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
            m_Distance = distance;
        }

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
    }

    public partial class Collision
    {
        Collider m_Collider;
        Rigidbody m_Rigidbody;
        Vector3 m_RelativeVelocity;
        ContactPoint[] m_Contacts;

        internal Collision(Collider other, Rigidbody otherBody, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            m_Collider = other;
            m_Rigidbody = otherBody;
            m_RelativeVelocity = relativeVelocity;
            m_Contacts = contacts;
        }

        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Rigidbody; } }
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider.transform; } }
        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
        public int contactCount { get { return m_Contacts.Length; } }
        public ContactPoint GetContact(int index) { return m_Contacts[index]; }
    }

    public partial struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        Collider m_This;
        Collider m_Other;
        float m_Separation;

        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider, float separation)
        {
            m_Point = point;
            m_Normal = normal;
            m_This = thisCollider;
            m_Other = otherCollider;
            m_Separation = separation;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public Collider thisCollider { get { return m_This; } }
        public Collider otherCollider { get { return m_Other; } }
        public float separation { get { return m_Separation; } }
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    // Layer names: Unity's built-in ones and the project's own (its tag manager isn't here; these stand for it).
    public partial struct LayerMask
    {
        int m_Mask;

        static readonly string[] names = BuildNames();
        static string[] BuildNames()
        {
            string[] n = new string[32];
            n[0] = "Default";
            n[1] = "TransparentFX";
            n[2] = "Ignore Raycast";
            n[4] = "Water";
            n[5] = "UI";
            n[8] = "NGUILayer";
            n[9] = "CircuitPlayground";
            n[10] = "LabCollider";
            n[11] = "VideoBackground";
            return n;
        }

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
