// Stand-in for the Unity engine (UnityEngine), which can't be had here: GameObject (activation, components, messages, finding).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transformRef = new Transform();
            transformRef.go = this;
            this.components.Add(transformRef);
            if (!asset)
            {
                EngineHost.Register(this);
            }
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// The setter accepts any integer, whereas Unity only allows layers 0 to 31 and reports an
        /// error for any other value.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored here, while Unity throws when the tag is not defined in the
            // project's tag list.
            set { tagValue = value; }
        }

        public bool CompareTag(string tag)
        {
            return tagValue == tag;
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset)
                {
                    return false;
                }
                Transform t = transformRef;
                while (t != null)
                {
                    if (!t.go.activeSelfFlag || t.go.isAsset)
                    {
                        return false;
                    }
                    t = t.parentRef;
                }
                return true;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool isStatic { get; set; }

        public SceneManagement.Scene scene
        {
            // This stub always gives the active scene, whereas Unity gives the scene the object
            // belongs to, which can differ when several scenes are loaded.
            get { return SceneManagement.SceneManager.GetActiveScene(); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy)
            {
                EngineHost.RefreshTree(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in transformRef.SelfAndDescendants())
            {
                t.go.SetActive(state);
            }
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return EngineHost.AddComponent(this, type, true);
        }

        public Component AddComponent(string className)
        {
            return AddComponent(EngineHost.FindType(className));
        }

        static bool Fits(Component c, Type type)
        {
            return !c.destroyed && type.IsInstanceOfType(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (Fits(c, type))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => Fits(c, type)).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => Fits(c, typeof(T))).Cast<T>().ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            foreach (Transform t in transformRef.SelfAndDescendants())
            {
                if (!includeInactive && !t.go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in t.go.components.ToArray())
                {
                    if (Fits(c, type))
                    {
                        yield return c;
                    }
                }
            }
        }

        IEnumerable<Component> InParent(Type type, bool includeInactive)
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!includeInactive && !t.go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in t.go.components.ToArray())
                {
                    if (Fits(c, type))
                    {
                        yield return c;
                    }
                }
            }
        }

        public Component GetComponentInChildren(Type type) { return InChildren(type, false).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return InChildren(type, includeInactive).FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            object c = InChildren(typeof(T), includeInactive).FirstOrDefault();
            return c == null ? default(T) : (T)c;
        }
        public Component[] GetComponentsInChildren(Type type) { return InChildren(type, false).ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return InChildren(type, includeInactive).ToArray(); }
        public T[] GetComponentsInChildren<T>() { return InChildren(typeof(T), false).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }
        public Component GetComponentInParent(Type type) { return InParent(type, false).FirstOrDefault(); }
        public T GetComponentInParent<T>()
        {
            object c = InParent(typeof(T), false).FirstOrDefault();
            return c == null ? default(T) : (T)c;
        }
        public Component[] GetComponentsInParent(Type type) { return InParent(type, false).ToArray(); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive) { return InParent(type, includeInactive).ToArray(); }
        public T[] GetComponentsInParent<T>() { return InParent(typeof(T), false).Cast<T>().ToArray(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return InParent(typeof(T), includeInactive).Cast<T>().ToArray(); }

        // ---- Messages ----

        public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }

        public void SendMessageUpwards(string methodName) { SendUp(methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendUp(methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendUp(methodName, null, false, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { SendUp(methodName, value, true, options); }

        public void BroadcastMessage(string methodName) { Broadcast(methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { Broadcast(methodName, parameter, true, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Broadcast(methodName, null, false, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Broadcast(methodName, parameter, true, options); }

        internal int SendHere(string methodName, object value, bool hasValue)
        {
            if (!activeInHierarchy)
            {
                return 0;
            }
            int count = 0;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && Messages.Call(mb, methodName, value, hasValue))
                {
                    count++;
                }
            }
            return count;
        }

        void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            Report(SendHere(methodName, value, hasValue), methodName, options);
        }

        void SendUp(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            int count = 0;
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                count += t.go.SendHere(methodName, value, hasValue);
            }
            Report(count, methodName, options);
        }

        void Broadcast(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            int count = 0;
            foreach (Transform t in transformRef.SelfAndDescendants().ToArray())
            {
                count += t.go.SendHere(methodName, value, hasValue);
            }
            Report(count, methodName, options);
        }

        void Report(int count, string methodName, SendMessageOptions options)
        {
            if (count == 0 && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
            }
        }

        // ---- Finding ----

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in EngineHost.LiveObjects().Where(g => g.transformRef.parentRef == null && g.name == parts[0]))
                {
                    Transform t = root.transformRef.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.go.activeInHierarchy)
                    {
                        return t.go;
                    }
                }
                if (!rooted)
                {
                    foreach (GameObject g in EngineHost.LiveObjects().Where(g => g.name == parts[0]))
                    {
                        Transform t = g.transformRef.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.go.activeInHierarchy)
                        {
                            return t.go;
                        }
                    }
                }
                return null;
            }
            return EngineHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined just gives an empty array here, and null from
            // FindGameObjectWithTag, unlike Unity, which throws.
            return EngineHost.LiveObjects().Where(g => g.tagValue == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject g = new GameObject(type.ToString());
            EngineHost.DressPrimitive(g, type);
            return g;
        }
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }
}
