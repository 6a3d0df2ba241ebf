// Stand-in for the Unity engine (UnityEngine), which can't be had here: scenes (SceneManager, Scene), built by the host's registered builders.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        internal string sceneName;
        internal int index;

        public string name { get { return sceneName; } }
        public int buildIndex { get { return index; } }
        public bool isLoaded { get { return sceneName != null; } }
        public string path { get { return "Assets/Scenes/" + sceneName + ".unity"; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }

        public bool IsValid()
        {
            return sceneName != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return EngineHost.LiveObjects().Where(g => g.transformRef.parentRef == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.sceneName == b.sceneName && a.index == b.index;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Scene && this == (Scene)other;
        }

        public override int GetHashCode()
        {
            return index;
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public partial class SceneManager
    {
        static Scene active = new Scene { sceneName = "", index = -1 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Always 1 in this stub, while Unity counts every loaded scene.
        /// </summary>
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return EngineHost.sceneNames.Count; } }

        internal static void ResetState()
        {
            active = new Scene { sceneName = "", index = -1 };
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }

        internal static void SetActive(string name, int index)
        {
            Scene old = active;
            active = new Scene { sceneName = name, index = index };
            if (sceneUnloaded != null && old.sceneName != "")
            {
                sceneUnloaded(old);
            }
            if (activeSceneChanged != null)
            {
                activeSceneChanged(old, active);
            }
        }

        internal static void RaiseLoaded(bool additive)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(active, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static Scene GetSceneAt(int index)
        {
            // The index is ignored and the active scene comes back; Unity returns the scene at
            // that index among loaded scenes.
            return active;
        }

        public static Scene GetSceneByName(string name)
        {
            return name == active.sceneName ? active : new Scene();
        }

        public static bool SetActiveScene(Scene scene)
        {
            // Nothing changes here: true only when the scene is already active, while Unity makes
            // the given loaded scene active.
            return scene == active;
        }

        static string NameOf(int index)
        {
            return index >= 0 && index < EngineHost.sceneNames.Count ? EngineHost.sceneNames[index] : "Scene" + index;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            EngineHost.LoadScene(sceneName, mode == LoadSceneMode.Additive, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            LoadScene(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.LoadScene(sceneName, mode == LoadSceneMode.Additive, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Finishes at once without unloading anything, unlike Unity, which unloads the named
            // scene.
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        internal Action pendingLoad;
        internal float progressValue;
        bool done;

        public bool isDone { get { return done; } }
        public float progress { get { return progressValue; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            done = true;
            progressValue = 1f;
            if (completed != null)
            {
                completed(this);
            }
        }
    }
}
