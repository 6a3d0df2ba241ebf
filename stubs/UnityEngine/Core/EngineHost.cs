// Stand-in for the Unity engine (UnityEngine), which can't be had here: the player loop and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static string ResourcesPath = FindBeside("002_IXDETO/Resources");
        public static string StreamingAssetsPath = FindBeside("002_IXDETO/StreamingAssets");
        /// <summary>
        /// This is a folder in the system temp directory, whereas Unity uses a per-platform user
        /// data folder named after the company and product.
        /// </summary>
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "ixdeto-persistent");
        public static string DataPath = FindBeside("002_IXDETO");
        public static string WebServerUrl = "http://127.0.0.1:8080";
        public static bool QuitRequested;

        public static event Action<float> AfterUpdate;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static bool inStep;
        static Action pendingLoad;

        class InvokeEntry
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal float Time;
            internal float Rate;
        }

        // Looks up from the program's folder, then from this source file's folder (builds with an artifacts path
        // put the program outside the tree).
        static string FindBeside(string relative, [System.Runtime.CompilerServices.CallerFilePath] string sourceFile = "")
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(sourceFile) })
            {
                string dir = start;
                while (!string.IsNullOrEmpty(dir))
                {
                    string p = Path.Combine(dir, relative);
                    if (Directory.Exists(p))
                    {
                        return p;
                    }
                    dir = Path.GetDirectoryName(dir);
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), relative);
        }

        // ---- Registry ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        internal static int RootIndex(Transform t)
        {
            return objects.Where(g => !g.destroyed && g.transformRef.parentRef == null).Select(g => g.transformRef).ToList().IndexOf(t);
        }

        internal static Object[] FindObjects(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject g in LiveObjects())
            {
                if (!includeInactive && !g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    found.Add(g);
                }
                foreach (Component c in g.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        // Found types by name: a prefab names the same component types many times, and a search walks every loaded type.
        static readonly Dictionary<string, Type> foundTypes = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            Type cached;
            if (!foundTypes.TryGetValue(name, out cached))
            {
                cached = SearchType(name);
                if (cached != null)
                {
                    foundTypes[name] = cached;
                }
            }
            return cached;
        }

        static Type SearchType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null)
                {
                    return t;
                }
            }
            // An engine object type wins over a same-named type in any assembly (xunit has a Transform too).
            var all = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    all.AddRange(a.GetTypes());
                }
                catch (ReflectionTypeLoadException ex)
                {
                    all.AddRange(ex.Types.Where(x => x != null));
                }
            }
            Type found = all.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x))
                ?? all.FirstOrDefault(x => x.Name == name);
            if (found != null)
            {
                return found;
            }
            // A script type may live in an assembly that no code has touched yet (.NET loads them lazily): load the references and look again.
            if (!referencesLoaded)
            {
                referencesLoaded = true;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(r);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return SearchType(name);
            }
            return null;
        }

        static bool referencesLoaded;

        // ---- Components and activation ----

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            behaviours.Add(mb);
        }

        internal static Component AddComponent(GameObject go, Type type, bool wake)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return ReplaceTransform(go, type);
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (t != null && go.GetComponent(t) == null)
                    {
                        AddComponent(go, t, wake);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.CreateSerializableFields(c);
            c.go = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Add(mb);
                if (wake)
                {
                    mb.RefreshState();
                }
            }
            return c;
        }

        static Component ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transformRef;
            if (old.GetType() == type)
            {
                return old;
            }
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.go = go;
            t.localPos = old.localPos;
            t.localRot = old.localRot;
            t.localScl = old.localScl;
            t.parentRef = old.parentRef;
            if (old.parentRef != null)
            {
                int i = old.parentRef.children.IndexOf(old);
                old.parentRef.children[i] = t;
            }
            foreach (Transform child in old.children)
            {
                child.parentRef = t;
                t.children.Add(child);
            }
            old.children.Clear();
            old.destroyed = true;
            go.components[0] = t;
            go.transformRef = t;
            return t;
        }

        // Sends Awake/OnEnable/OnDisable in the tree after its activity changed (parents first).
        internal static void RefreshTree(GameObject root)
        {
            foreach (Transform t in root.transformRef.SelfAndDescendants().ToArray())
            {
                foreach (Component c in t.go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        mb.RefreshState();
                    }
                }
            }
        }

        // ---- Destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
            else if (!pendingDestroys.Contains(obj))
            {
                pendingDestroys.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                DestroyGameObject(go);
            }
            else if (c is Transform)
            {
                DestroyGameObject(c.go);
            }
            else if (c != null)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            Transform[] tree = go.transformRef.SelfAndDescendants().ToArray();
            foreach (Transform t in tree)
            {
                foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.isOn)
                    {
                        mb.isOn = false;
                        Messages.Call(mb, "OnDisable", null, false);
                    }
                }
            }
            foreach (Transform t in tree)
            {
                foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.awoken && !mb.destroyed)
                    {
                        Messages.Call(mb, "OnDestroy", null, false);
                    }
                }
            }
            if (go.transformRef.parentRef != null)
            {
                go.transformRef.parentRef.children.Remove(go.transformRef);
            }
            foreach (Transform t in tree)
            {
                foreach (Component c in t.go.components)
                {
                    Forget(c);
                }
                t.go.destroyed = true;
                objects.Remove(t.go);
            }
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.isOn)
                {
                    mb.isOn = false;
                    Messages.Call(mb, "OnDisable", null, false);
                }
                if (mb.awoken)
                {
                    Messages.Call(mb, "OnDestroy", null, false);
                }
            }
            Forget(c);
            if (c.go != null)
            {
                c.go.components.Remove(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, null);
                CancelInvoke(mb, null);
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { Owner = owner, Root = routine, MethodName = methodName };
            if (routine == null)
            {
                co.Done = true;
                return co;
            }
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            co.Stack.Push(routine);
            coroutines.Add(co);
            co.Advance();
            if (co.Done)
            {
                coroutines.Remove(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.Owner == (object)owner && (which == null || which(c))).ToArray())
            {
                co.Done = true;
                coroutines.Remove(co);
            }
        }

        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.Done && co.Ready(phase))
                {
                    co.Advance();
                }
                if (co.Done)
                {
                    coroutines.Remove(co);
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time < e.Time)
                {
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Time += e.Rate;
                }
                else
                {
                    invokes.Remove(e);
                }
                if (!e.Owner.destroyed && e.Owner.go.activeInHierarchy)
                {
                    Messages.Call(e.Owner, e.Method, null, false);
                }
            }
        }

        // ---- The loop ----

        public static void Reset()
        {
            // An OnDestroy may make a new object (a singleton asked for while unsubscribing): those go too.
            for (int pass = 0; pass < 4 && objects.Count > 0; pass++)
            {
                foreach (GameObject g in objects.ToArray())
                {
                    if (!g.destroyed && g.transformRef.parentRef == null)
                    {
                        DestroyNow(g);
                    }
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            timedDestroys.Clear();
            pendingDestroys.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            pendingLoad = null;
            asyncLoads.Clear();
            inStep = false;
            QuitRequested = false;
            AfterUpdate = null;
            Time.ResetClock();
            Physics.Reset();
            WebCamTexture.deviceList.Clear();
            Input.ResetState();
            PlayerPrefs.ResetCache();
            Resources.ResetCache();
            SceneManagement.SceneManager.ResetState();
            mouseOver = null;
            mousePressed = null;
        }

        public static void Run(int frames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Step(deltaTime);
            }
        }

        public static void Step(float deltaTime = 1f / 60f)
        {
            inStep = true;
            try
            {
                Time.BeginFrame(deltaTime);
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    Time.BeginFixed();
                    ForEachOn("FixedUpdate");
                    PhysicsStep(Time.fixedDeltaTime);
                    ResumeCoroutines(Coroutine.Wait.Fixed);
                    Time.EndFixed();
                }
                if (!suppressMouse)
                {
                    ProcessMouse();
                }
                RunStarts();
                ForEachOn("Update");
                ResumeCoroutines(Coroutine.Wait.Frame);
                RunInvokes();
                if (AfterUpdate != null)
                {
                    AfterUpdate(Time.deltaTime);
                }
                ForEachOn("LateUpdate");
                Render();
                // OnGUI runs once per frame here, but Unity calls it once per GUI event, at least
                // once for layout and once for repaint.
                ForEachOn("OnGUI");
                ResumeCoroutines(Coroutine.Wait.EndOfFrame);
                // Unity carries out Destroy after the Update loop but before rendering. Here, both
                // timed and pending destroys run only after LateUpdate, the render messages, OnGUI
                // and the end-of-frame coroutines, so those still reach objects that were
                // destroyed earlier in the frame.
                foreach (KeyValuePair<Object, float> d in timedDestroys.ToArray())
                {
                    if (Time.time >= d.Value)
                    {
                        timedDestroys.Remove(d);
                        DestroyNow(d.Key);
                    }
                }
                foreach (Object o in pendingDestroys.ToArray())
                {
                    DestroyNow(o);
                }
                pendingDestroys.Clear();
                if (pendingLoad != null)
                {
                    Action load = pendingLoad;
                    pendingLoad = null;
                    load();
                }
                // Each async load runs whole in a single step as soon as allowSceneActivation is
                // true. Unity spreads loading over several frames with progress rising, and, like
                // here, holds progress at 0.9 while activation is held back.
                RunAsyncLoads();
            }
            finally
            {
                Input.EndFrame();
                inStep = false;
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] waiting = behaviours.Where(b => b.isOn && !b.started).ToArray();
                if (waiting.Length == 0)
                {
                    return;
                }
                foreach (MonoBehaviour b in waiting)
                {
                    if (b.isOn && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Messages.Call(b, "Start", null, false);
                    }
                }
            }
        }

        static void ForEachOn(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.isOn && b.started && !b.destroyed)
                {
                    Messages.Call(b, message, null, false);
                }
            }
        }

        // Each enabled camera renders: the scripts on its object get OnPreRender and OnPostRender.
        static void Render()
        {
            // Nothing is drawn, and only OnPreRender and OnPostRender are sent. Unity also sends
            // OnWillRenderObject, OnRenderObject and OnRenderImage around each camera's rendering.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                Camera cam = b.isOn && b.started && !b.destroyed ? b.go.GetComponent<Camera>() : null;
                if (cam != null && cam.enabled)
                {
                    Messages.Call(b, "OnPreRender", null, false);
                    Messages.Call(b, "OnPostRender", null, false);
                }
            }
        }

        // Sends a message to every live script (OnLevelWasLoaded, OnApplicationQuit).
        internal static void SendToAll(string message, object value, bool hasValue)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.go.activeInHierarchy)
                {
                    Messages.Call(b, message, value, hasValue);
                }
            }
        }

        static void PhysicsStep(float dt)
        {
            MethodInfo m = typeof(EngineHost).Assembly.GetType("UnityEngine.Physics")?.GetMethod("Step", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(null, new object[] { dt });
            }
        }

        // ---- Scenes ----

        public static void RegisterScene(string name, Action build)
        {
            if (!sceneNames.Contains(name))
            {
                sceneNames.Add(name);
            }
            sceneBuilders[name] = build;
        }

        // Loads a level now, or at the end of the frame if a frame is running.
        internal static void LoadScene(string name, bool additive, AsyncOperation op)
        {
            Action load = () =>
            {
                if (!additive)
                {
                    foreach (GameObject g in LiveObjects())
                    {
                        if (!g.destroyed && g.transformRef.parentRef == null && !g.keepOnLoad)
                        {
                            DestroyNow(g);
                        }
                    }
                    foreach (Object o in pendingDestroys.ToArray())
                    {
                        if (Object.IsNull(o))
                        {
                            pendingDestroys.Remove(o);
                        }
                    }
                    SceneManagement.SceneManager.SetActive(name, sceneNames.IndexOf(name));
                }
                Action build;
                if (sceneBuilders.TryGetValue(name, out build))
                {
                    build();
                }
                else
                {
                    // For a scene it doesn't know, Unity logs an error and keeps the current
                    // scene. Here, a non-additive load has already destroyed the old root objects
                    // and made the name the active scene, so the result is an empty scene.
                    Debug.LogWarning("Scene '" + name + "' has no builder registered; it loads empty.");
                }
                Time.LevelLoaded();
                if (op != null)
                {
                    op.Finish();
                }
                SendToAll("OnLevelWasLoaded", sceneNames.IndexOf(name), true);
                SceneManagement.SceneManager.RaiseLoaded(additive);
            };
            if (op != null)
            {
                op.pendingLoad = load;
                asyncLoads.Add(op);
            }
            else if (inStep)
            {
                pendingLoad = load;
            }
            else
            {
                load();
            }
        }

        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

        static void RunAsyncLoads()
        {
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                if (op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    op.pendingLoad();
                }
                else
                {
                    op.progressValue = 0.9f;
                }
            }
        }
    }
}
