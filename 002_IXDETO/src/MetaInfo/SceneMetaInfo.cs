/*
 * Each scene is described in the inspector by a SceneMetaInfo component. That data is converted
 * into a plain SceneMetaInfoBuild, which Newtonsoft.Json serializes. The build form decides
 * whether a scene is usable right now by reading the AR or normal-mode Platform status.
 * CamManager.ARActive chooses which of the two is read. SceneContainer keeps the scene asset for
 * the editor, but only its LevelName reaches JSON.
 */
namespace MetaInfo {
    using System;
    using System.IO;
    using Newtonsoft.Json;
    using UnityEngine;

    [Serializable]
    public class SceneContainer {
        [SerializeField] [JsonIgnore] private UnityEngine.Object _levelScene;
        public string LevelName = string.Empty;

        [JsonIgnore]
        public UnityEngine.Object LevelScene {
            get { return _levelScene; }
        }
    }

    public class SceneMetaInfo : MonoBehaviour {
        public string Name;
        public int ID;
        public Section SectionID;
        public SceneType Type;
        public AvailableStatus GearVR;
        public AvailableStatus OculusVR;
        public int Class;

        [HideInInspector] public SceneContainer Scene = new SceneContainer();

        public bool IncludeToBundle = true;
        public bool UseForDemo;
        public Platform NormalMode = new Platform();
        public Platform AR = new Platform();
        public int LevelOrder = -1;

        /// <summary>
        /// The Platform objects are assigned by reference, so the result shares them with the
        /// component. BuildLevelNum starts at 0, and the section enum is stored as its int value.
        /// </summary>
        public static SceneMetaInfoBuild ConvertToSceneMetaInfoBuild(SceneMetaInfo info) {
            SceneMetaInfoBuild result = new SceneMetaInfoBuild();

            result.AR = info.AR;
            result.BuildLevelNum = 0;
            result.Class = info.Class;
            result.GearVR = info.GearVR;
            result.ID = info.ID;
            result.IncludeToBundle = info.IncludeToBundle;
            result.Name = info.Name;
            result.NormalMode = info.NormalMode;
            result.OculusVR = info.OculusVR;
            result.SceneName = info.Scene.LevelName;
            result.SectionID = (int) info.SectionID;
            result.Type = info.Type;

            return result;
        }
    }

    [Serializable]
    public class Platform {
        [SerializeField] public AvailableStatus Android;
        [SerializeField] public AvailableStatus Windows;
        [SerializeField] public AvailableStatus iOS;

        public AvailableStatus StatusForCurrentPlatform {
            // The Windows status is returned whatever the running platform is; Android and iOS are
            // not read here.
            get { return Windows; }
        }
    }

    public class SceneMetaInfoBuild {
        public class Comparer : System.Collections.Generic.IComparer<SceneMetaInfoBuild> {
            public int Compare(SceneMetaInfoBuild x, SceneMetaInfoBuild y) {
                // When both IDs are zero or positive, the order is ascending: IDs 2 and 5 give -3,
                // so 2 comes first. Otherwise the subtraction is reversed: x = -1 and y = 3 give
                // 4, so -1 sorts after 3.
                if(x.ID >= 0 && y.ID >=0)
                    return x.ID - y.ID;

                return y.ID - x.ID;
            }
        }

        public string SceneName;
        public string Name;
        public int ID;
        public int SectionID;
        public SceneType Type;

        public bool IncludeToBundle;

        public Platform NormalMode;
        public Platform AR;
        public AvailableStatus GearVR;
        public AvailableStatus OculusVR;

        public int Class;

        public int BuildLevelNum;

        private string normalizeSceneName;
        public string NormalizedSceneName {
            get {
                // The result is cached on first read, so "Assets/Scenes/Lab.unity" becomes "Lab".
                // A null SceneName gives null, which is not cached and is worked out again on each
                // read.
                return normalizeSceneName ?? (normalizeSceneName =
                  Path.GetFileNameWithoutExtension(SceneName));
            }
        }

        public AvailableStatus StatusForCurrentMode {
            get {
                return CamManager.ARActive ? AR.StatusForCurrentPlatform : NormalMode.StatusForCurrentPlatform;
            }
        }

        public bool IsSupportCurrentMode {
            // A status of None means the scene can't be used in the mode now active.
            get { return StatusForCurrentMode != AvailableStatus.None; }
        }

        /// <summary>
        /// true if scene support both AR and NormalMode.
        /// </summary>
        public bool IsSupportBothMode {
            get { return AR.StatusForCurrentPlatform != AvailableStatus.None && NormalMode.StatusForCurrentPlatform != AvailableStatus.None; }
        }
    }
}
