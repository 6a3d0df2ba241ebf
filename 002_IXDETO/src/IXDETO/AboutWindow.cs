/*
 * Fills the about window's labels once, on Start. The version comes from VersionTool and the
 * platform from the running player; the update date and both license fields get fixed no-data
 * text. Clicking the change-list label opens the change log whatever version was last seen.
 */
using IXDETO.ThreeGenUI;
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO
{
    public class AboutWindow : MonoBehaviour
    {
        private const string Undefined = "Нет данных";

        // Назначено в редакторе.
        public Text VersionLabel;
        public Text UpdateDateLabel;
        public Text PlatformLabel;
        public Text LicenseHolderLabel;
        public Text ExpireDateLabel;

        public void ClickOnChangeListLabel()
        {
            // ForceShow skips the version check and uses the full change-list header; closing the
            // window still records the current version as seen.
            ThreeGenUI.ChangeLog.ChangeLogTools.ForceShow();
        }

        private void Start()
        {
            Init();
        }

        private void Init()
        {
            ApplyVersionLabel();
            ApplyUpdateDateLabel();
            ApplyPlatformLabel();
            ApplyLicenseHolderName();
            ApplyLicenseExpireDate();
        }

        private void ApplyVersionLabel()
        {
            VersionLabel.text = VersionTool.Info.Version;
        }

        private void ApplyUpdateDateLabel()
        {
            UpdateDateLabel.text = Undefined;
        }

        private void ApplyPlatformLabel()
        {
            string platform = Undefined;

            // Only the Android, iOS and Windows player or editor get a name; any other platform,
            // such as macOS or WebGL, keeps the no-data text.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    platform = "Android";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platform = "iOS";
                    break;
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    platform = "Windows";
                    break;
            }
            PlatformLabel.text = platform;
        }

        private void ApplyLicenseHolderName()
        {
            LicenseHolderLabel.text = "Лицензия: Нет данных";
        }

        private void ApplyLicenseExpireDate()
        {
            ExpireDateLabel.text = "Дата окончания лицензии: Нет данных";
        }
    }
}
