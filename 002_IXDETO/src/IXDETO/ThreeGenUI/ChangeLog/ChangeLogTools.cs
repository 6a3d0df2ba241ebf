/*
 * Decides when to show the change-log window and remembers which version was last seen. The seen
 * version lives in three PlayerPrefs ints, which read as 0 when never saved, and is compared with
 * VersionTool.Info. Show instantiates the window prefab, sets its header and registers
 * SaveCurrentVersion on close, so the version is recorded only once the window is closed.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IXDETO.ThreeGenUI.ChangeLog
{
    public class ChangeLogTools
    {
        private const string Prefix = "change_log_";

        private const string MajorVersionKey = Prefix + "major_version_saved_key";
        private const string MinorVersionKey = Prefix + "minor_version_saved_key";
        private const string CommitVersionKey = Prefix + "commit_version_saved_key";

        private const string WhatIsNewString = "Что нового?";
        private const string LogChangeString = "Список изменений";

        public static bool IsChangeLogShowed
        {
            // True when the current version is not newer than the saved one, as judged by
            // VersionTool.Info.IsNewer.
            get { return !VersionTool.Info.IsNewer(SavedVersionInfo()); }
        }

        private static GameObject Instance { get; set; }

        private static int MajorVersion
        {
            get { return PlayerPrefs.GetInt(MajorVersionKey, 0); }
            set { PlayerPrefs.SetInt(MajorVersionKey, value); }
        }

        private static int MinorVersion
        {
            get { return PlayerPrefs.GetInt(MinorVersionKey, 0); }
            set { PlayerPrefs.SetInt(MinorVersionKey, value); }
        }

        private static int CommitVersion
        {
            get { return PlayerPrefs.GetInt(CommitVersionKey, 0); }
            set { PlayerPrefs.SetInt(CommitVersionKey, value); }
        }

        public static bool CheckAndShowOnStart(bool useForDemo = false)
        {
            // Returns true once the check has run, whether or not the window was shown. False
            // means the key is not yet activated, and ChangeLogChecker then retries on later
            // frames. Demo mode skips the activation check.
            if (useForDemo)
            {
                if (!IsChangeLogShowed)
                {
                    Show(true);
                }
                return true;
            }
            if (KeyActivatorUtils.IsActivated)
            {
                if (!IsChangeLogShowed)
                {
                    Show(true);
                }
                return true;
            }
            return false;
        }

        public static void ForceShow()
        {
            Show();
        }

        private static void Show(bool whatIsNew = false)
        {
            var instance = InstantiateFromPrefab();

            instance.HeaderText = whatIsNew ? WhatIsNewString : LogChangeString;

            instance.Init();

            // Subscribed after Init, so the version is saved only through the window's Close, not
            // when the window opens.
            instance.OnClosed.AddListener(SaveCurrentVersion);
        }

        private static bool IsCurrentVersionAlreadyShow()
        {
            return false;
        }

        private static VersionTool.VersionInfo SavedVersionInfo()
        {
            return new VersionTool.VersionInfo(
                MajorVersion,
                MinorVersion,
                string.Empty,
                CommitVersion,
                string.Empty,
                true
                );
        }

        private static void SaveCurrentVersion()
        {
            MajorVersion = VersionTool.Info.MajorVersion;
            MinorVersion = VersionTool.Info.MinorVersion;
            CommitVersion = VersionTool.Info.CommitNumber;
        }

        private static ChangeLogWindowBehaviour InstantiateFromPrefab()
        {
            var prefab = Resources.Load<GameObject>("ChangeLogWindow/ChangeLog");
            var instance = (GameObject)UnityEngine.Object.Instantiate(prefab);

            // Instantiate runs the window's Awake before returning, so its placeholder is cached
            // before Show calls Init; the prefab root must carry ChangeLogWindowBehaviour.
            return instance.GetComponent<ChangeLogWindowBehaviour>();
        }
    }
}
