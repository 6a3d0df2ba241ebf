/*
 * Loads scenes asynchronously behind a loading overlay with a percentage label. On Awake it reads
 * a bundle-info file from streaming assets. When the file's first line parses as true, its second
 * line is the version used in bundle URLs, and the root AssetBundleManifest is loaded from
 * streaming assets. A request for any scene other than MainScene then waits for the manifest,
 * checks that the scene is listed, and downloads or reuses its bundle. In that case the label
 * shows 0–50 for the download and 50–100 for the scene load. Only one load runs at a time, and
 * Update shows or hides the overlay children from isLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXDETO.ThreeGenUI;
using UnityEngine;

public class SceneLoaderGUI : MonoBehaviour, GUIManager.IGUIComponent
{
    /// <summary>
    /// With 0, the overlay appears on the first Update after a load starts in which any time has
    /// passed.
    /// </summary>
    private const float MaxTimeOfWaiting = 0f;
    private const string RootUrl = "http://203.0.113.1:8080/";

    public UISprite InnerLayer;
    public UILabel PercentageLabel;

    private AsyncOperation async;
    /// <summary>
    /// Keyed by the full bundle URL; a bundle stored here is not downloaded again by this
    /// component.
    /// </summary>
    private Dictionary<string, AssetBundle> downloadedBundles = new Dictionary<string, AssetBundle>();
    private bool isLoading;
    private float currentTimeOfWaiting;
    private bool isLoadingFromBundle;
    private string appVersion;
    private List<string> allBundlesNames;
    private AssetBundleManifest rootManifest;
    private bool isManifestLoading;

    #region IGUIComponent

    public bool IsLoading
    {
        get { return isLoading; }
    }

    public void Default()
    {
    }

    public void LoadLevel(string level)
    {
        // Requests made while a load runs are ignored. LoadLevelHandle clears isLoading on each
        // error and on completion.
        if (isLoading) return;
        isLoading = true;
        StartCoroutine(LoadLevelHandle(level));
    }

    public void LoadLevel(MetaInfo.SceneMetaInfoBuild meta)
    {
        LoadLevel(meta.NormalizedSceneName);
    }

    #endregion

    void Start()
    {
    }

    void Awake()
    {
        var args = OtherUtils.GetStringFromStreamingAssets("UDF/bundleinfo.txt")
            .Split(new[] {Environment.NewLine}, StringSplitOptions.None);

        if (args.Length > 0)
        {
            // If parsing fails, isLoadingFromBundle is false and scenes load directly.
            bool.TryParse(args[0], out isLoadingFromBundle);
            if (isLoadingFromBundle)
            {
                appVersion = args[1];
                // Strips tabs and line breaks so the version can go into the URL.
                appVersion = System.Text.RegularExpressions.Regex.Replace(appVersion, @"\t|\n|\r", string.Empty);
                Debug.Log(appVersion);
                // The manifest loads asynchronously; a scene request before it finishes waits for it.
                isManifestLoading = true;
                StartCoroutine(CheckManifestFiles());
            }
        }
    }

    void Update()
    {
        if (isLoading)
        {
            currentTimeOfWaiting += Time.deltaTime;
            // Reacts only when the first child is inactive, so the children are switched on once
            // per load rather than every frame.
            if (currentTimeOfWaiting > MaxTimeOfWaiting && !transform.GetChild(0).gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            currentTimeOfWaiting = 0;
            if (transform.GetChild(0).gameObject.activeSelf)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    private IEnumerator LoadLevelHandle(string sceneName)
    {
        SetPercentageLabelValue(0);

        // MainScene is always loaded without a bundle.
        if (isLoadingFromBundle && sceneName != "MainScene")
        {
            while (isManifestLoading) yield return 0;
            if (allBundlesNames == null || !CheckIfSceneContainsInBundles(sceneName))
            {
                ShowSceneLoadingError(string.Format("scene {0} not included in bundles", sceneName));
                isLoading = false;
                yield break;
            }

            // Bundle names are the lower-case scene names, matching CheckIfSceneContainsInBundles.
            // Spaces in the URL are escaped as %20.
            var bundleName = sceneName.ToLower();
            var platformSuffix = GetPlatformSuffix();
            var bundleUrl = RootUrl + "Bundles/" + appVersion + "/" + platformSuffix + "/" + bundleName;
            bundleUrl = bundleUrl.Replace(" ", "%20");
            if (!downloadedBundles.ContainsKey(bundleUrl))
            {
                // Passing the manifest hash lets Unity's cache serve the bundle if that hash was
                // downloaded before.
                WWW download = WWW.LoadFromCacheOrDownload(bundleUrl, rootManifest.GetAssetBundleHash(bundleName));
                while (!download.isDone)
                {
                    // Download progress from 0 to 1 maps to 0–50 percent; for example, 0.4 shows
                    // 20%.
                    SetPercentageLabelValue((int) (download.progress*50));
                    yield return 0;
                }

                SetPercentageLabelValue(50);
                yield return download;

                if (download.error != null)
                {
                    ShowSceneLoadingError(download.error);
                    isLoading = false;
                    yield break;
                }

                AssetBundle bundle = download.assetBundle;
                downloadedBundles.Add(bundleUrl, bundle);

                if (!Application.CanStreamedLevelBeLoaded(sceneName))
                {
                    ShowSceneLoadingError("Cannot streamed level be loaded");
                    isLoading = false;
                    yield break;
                }
            }
        }

        async = Application.LoadLevelAsync(sceneName);
        if (async == null)
        {
            isLoading = false;
            yield return 0;
        }
        else
        {
            // Activation is held back so the label reaches 100% and the GUI resets before the
            // switch. Unity stops progress at 0.9 while activation is disallowed, which is why the
            // loop breaks there.
            async.allowSceneActivation = false;
            while (!async.isDone)
            {
                // For example, progress 0.6 shows 80% when bundle loading is enabled and 60%
                // otherwise.
                var percentage = isLoadingFromBundle
                    ? 50 + (int) (async.progress*50)
                    : (int) (async.progress*100);
                SetPercentageLabelValue(percentage);
                if (async.progress >= 0.9f)
                {
                    break;
                }
                yield return 0;
            }

            SetPercentageLabelValue(100);
            async.allowSceneActivation = true;
            GUIManager.Instance.ResetToDefault();
            yield return async;
            async = null;
            isLoading = false;
        }
    }

    private void SetPercentageLabelValue(int percentage)
    {
        PercentageLabel.text = "Загрузка... " + percentage + "%";
    }

    private void ShowSceneLoadingError(string logmessage = null)
    {
        if (logmessage != null)
        {
            Debug.LogError(logmessage);
        }
        IXDETO.ThreeGenUI.InfoMessageTool.ShowSimpleInfoMessage(logmessage, 10);
    }

    IEnumerator CheckManifestFiles()
    {
        var oriPath = System.IO.Path.Combine(Application.streamingAssetsPath, "UDF/Bundles/RootManifest");
        var path = oriPath;

        // Add "file://" + at the start of the path if it doesn't exist.
        if (!oriPath.Contains("://"))
        {
            // Backslashes become forward slashes, and the path is URI-escaped before the prefix is
            // added.
            path = "file://" + System.Uri.EscapeUriString(oriPath.Replace('\\', '/'));
        }

        WWW www = new WWW(path);

        yield return www;
        isManifestLoading = false;

        rootManifest = www.assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
        // allBundlesNames is null until this line, and LoadLevelHandle treats null as the scene
        // not being in the bundles.
        allBundlesNames = rootManifest.GetAllAssetBundles().ToList();
        foreach (var bundlesName in allBundlesNames)
        {
            Debug.Log(bundlesName);
        }
    }

    private string GetPlatformSuffix()
    {
        return OtherUtils.RuntimePlatformToBuildTarget(Application.platform);
    }

    private bool CheckIfSceneContainsInBundles(string sceneName)
    {
        var scene = sceneName.ToLower();
        // Exact comparison of the lower-cased scene name against the manifest's bundle names.
        return allBundlesNames.Any(x => x.Equals(scene));
    }
}
