/*
 * Checks at startup whether a newer build is published and offers to download it through the
 * shared dialog. Start runs CheckUpdate, which fetches a remote version text and compares its
 * first line with the version read from streaming assets. If the remote one is greater and
 * KeyActivatorUtils.IsActivated is true, ShowUpdateDialog fills GUIManager's dialog with the three
 * buttons built in Awake. The dialog panel's depth is saved in Start, raised while the dialog is
 * shown, and restored by OnLevelWasLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IXDETO
{
    public class UpdateChecker : MonoBehaviour
    {
        private const string UpdateInfoURL = "https://updates.example/version.html";
        private const string ChangeLogURL = "https://updates.example/changelog.html";
        private const string DownloadUpdateURL = "https://updates.example/downloads/install/setup.exe";
        private const string UpdateDialogTag = "UpdateDialogTag";
        private const string DialogMessageTemplate = "Доступна новая версия приложения - {0}.В настоящее время вы используете версию {1}. Желаете скачать обновление?";

        /// <summary>
        /// Built once in Awake and reused each time the dialog is filled.
        /// </summary>
        Dialog.Button readMoreDialogButton;
        Dialog.Button cancelDialogButton;
        Dialog.Button downloadDialogButton;

        int oldDialogDepth;
        private void Awake()
        {
            readMoreDialogButton = new Dialog.Button
            {
                click = ClickOnReadMoreButton,
                name = "Подробнее"
            };
            cancelDialogButton = new Dialog.Button
            {
                click = ClickOnCancelButton,
                name = "Отмена"
            };
            downloadDialogButton = new Dialog.Button
            {
                click = ClickOnDownloadButton,
                name = "Скачать"
            };

        }

        void Start ()
        {
            StartCoroutine(CheckUpdate());
            // The coroutine first waits for the download, so this captures the depth before
            // ShowUpdateDialog sets it to 300.
            oldDialogDepth = GUIManager.Instance.Dialog.transform.parent.GetComponent<UIPanel>().depth;
        }
	
        void Update ()
        {
	
        }

        IEnumerator CheckUpdate()
        {
            WWW www = new WWW(UpdateInfoURL);
            yield return www;
            if (www.error == null)
            {
                // Only the first line is used as the version; with no newline the whole response
                // is the version.
                var responces = www.text.Split(new [] {Environment.NewLine}, StringSplitOptions.None);

                var buildVersion = LoadVersionInfoFromBuild();
                var updateVersion = responces[0];
                     // Delays the check and the dialog by one second after the response arrives.
                     yield return new WaitForSeconds(1); //костыли
                // Ordinal string comparison, e.g. "1.5" against "1.4": '5' > '4', so the dialog is
                // shown; equal strings show nothing.
                if(string.Compare(updateVersion, buildVersion, StringComparison.Ordinal) > 0 && KeyActivatorUtils.IsActivated)
                    ShowUpdateDialog(buildVersion, updateVersion);
            }
            else
            {
                Debug.LogError(www.error);
            }
        }


        private void ShowUpdateDialog(string buildVersion, string updateVersion)
        {
            // Skips re-showing when the dialog is already open with this tag.
            if (GUIManager.Instance.Dialog.IsVisible() && GUIManager.Instance.Dialog.GuiTag == UpdateDialogTag)
            {
                return;
            }
            GUIManager.Instance.Dialog.SetParams(new Dialog.Param
            {
                buttons = new List<Dialog.Button>
                {
                    downloadDialogButton,
                    readMoreDialogButton,
                    cancelDialogButton
                    
                },
                content = string.Format(DialogMessageTemplate, updateVersion, buildVersion),
                visible = true,
                closeButtonVisible = true
            }, false);
            // Sets the tag the guard above looks for.
            GUIManager.Instance.Dialog.GuiTag = UpdateDialogTag;

            // OnLevelWasLoaded puts the saved depth back.
            GUIManager.Instance.Dialog.transform.parent.GetComponent<UIPanel>().depth = 300;//не удалялась картинка
        }
        

        void ClickOnDownloadButton()
        {
            Application.OpenURL(DownloadUpdateURL);
            // The changelog button leaves the dialog open, while this one and cancel close it.
            GUIManager.Instance.Dialog.SetVisible(false);
        }

        void ClickOnReadMoreButton()
        {
            Application.OpenURL(ChangeLogURL);
        }
        void ClickOnCancelButton()
        {
            GUIManager.Instance.Dialog.SetVisible(false);
        }

        string LoadVersionInfoFromBuild()
        {
            var temp = OtherUtils.GetStringFromStreamingAssets("UDF/version.txt");
            // The file must hold at least one '-': "2-3" becomes "2.3", and any parts after the
            // second are dropped.
            var verson = temp.Split(new[] {'-'});
            return verson[0] + "." + verson[1];
        }

        /// <summary>
        /// Вернуть глубину панели на место после загурзки авиаобстановки. костыли, с глубиной что-то было не так.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            // Levels 0 and 1 keep the raised depth.
            if (level != 0 && level != 1)
            {
                GUIManager.Instance.Dialog.transform.parent.GetComponent<UIPanel>().depth = oldDialogDepth;
            }
        }
    }

}
