/*
 * The scene list is loaded lazily from JSON in streaming assets. A dictionary is built from it,
 * keyed by the normalized scene name, so Current can find the entry for the loaded level.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

using MetaInfo;

public class ScenesDescriptions : MonoBehaviour {
    static readonly String Path = Application.dataPath + "/StreamingAssets/UDF/scenes.dat";
    const string PathInStreamingAssets = "UDF/scenes.dat";

    static List<SceneMetaInfoBuild> scenes;

    public static List<SceneMetaInfoBuild> ScenesInfo {
        get {
            // Each getter loads only when its own field is null.
            if(scenes == null) {
                LoadScenes();
            }

            return scenes;
        }
        set {
            scenes = value;
            string serialized = JsonConvert.SerializeObject(scenes);
            // The setter serializes the assigned list and writes the whole file at Path.
            File.WriteAllText(Path, serialized);
        }
    }

    static Dictionary<string, SceneMetaInfoBuild> scenesDictionary;
    public static SceneMetaInfoBuild Current {
        get {
            if(scenesDictionary == null) {
                LoadScenes();
            }

            // A loaded level that isn't in the list throws KeyNotFoundException.
            return scenesDictionary[Application.loadedLevelName];
        }
    }

    static void LoadScenes() {
        var content = OtherUtils.GetStringFromStreamingAssets(PathInStreamingAssets);
        scenes = JsonConvert.DeserializeObject<List<SceneMetaInfoBuild>>(content);

        // ToDictionary throws ArgumentException if two scenes normalize to the same name.
        scenesDictionary = scenes.ToDictionary(x => x.NormalizedSceneName);
    }
}
