/*
 * On each scene load and each AR mode change, checks whether the current work supports the active
 * mode. If not, it shows dialogs that toggle CamManager.ARActive and then load the work, return to
 * the main scene or just close.
 */
using System;
using IXDETO.ThreeGenUI;
using MetaInfo;
using UnityEngine;

[RequireComponent(typeof(CameraAvailableChecker))]
public class WorkAvailabilityChecker : MonoBehaviour {
    /// <summary>
    /// Button labels, mode phrases and message templates for the dialogs; Template takes the mode
    /// phrase at index {1}, ForceTemplate at {0}.
    /// </summary>
    private const string FirstButtonText = "Перейти";
    private const string SecondButtonText = "Отмена";
    private const string ExitButtonText = "Выход";
    private const string ArMode = "режим дополненной реальности";
    private const string NormalMode = "стандартный режим";
    private const string Template = "Данная работа не поддерживает текущий режим работы приложения. Хотите перейти в {1}?";
    private const string ForceTemplate = "Данная работа не поддерживает текущий режим работы приложения. Необходимо перейти в {0}.";

    public static void ShowUnsupportedCurrentModeMessage(SceneMetaInfoBuild work) {
        InfoMessageBehaviour bhv = null;
        // The null fills the unused index {0}; the phrase names the mode other than the current
        // one, so it is the AR phrase when AR is off.
        string msg = string.Format(Template, null, !CamManager.ARActive ? ArMode : NormalMode);
        // bhv is assigned only after the dialog is created, so the null checks make a click before
        // then do nothing.
        Action OnFirstButton = () => {
            if (bhv!=null) {
                CamManager.ARActive = !CamManager.ARActive;
                bhv.StopNow();
                // After the toggle, the work loads only if AR is now off, or is on and already
                // initialized; otherwise the dialog just closes.
                if (CamManager.ARActive && CamManager.ARInitialized || !CamManager.ARActive) {
                    GUIManager.Instance.SceneLoaderGui.LoadLevel(work);
                }
            }
        };
        Action OnSecondButton = () => {
            if (bhv!=null) {
                bhv.StopNow();
            }
        };
        bhv = InfoMessageTool.ShowInfoMessageWithButtons(msg, FirstButtonText, SecondButtonText, null, OnFirstButton, OnSecondButton, null, 0, InfoMessageBehaviour.IconType.Warning);

    }

    public static void ShowForceSwitchCurrentMode() {
        InfoMessageBehaviour bhv = null;
        string msg = string.Format(ForceTemplate, !CamManager.ARActive ? ArMode : NormalMode);
        Action OnFirstButton = () => {
            if (bhv != null) {
                CamManager.ARActive = !CamManager.ARActive;
                bhv.StopNow();
            }
        };
        // The second button leaves the work for "MainScene" instead of switching modes.
        Action OnSecondButton = () => {
            if (bhv != null) {
                GUIManager.Instance.SceneLoaderGui.LoadLevel("MainScene");
                bhv.StopNow();
            }
        };
        bhv = InfoMessageTool.ShowInfoMessageWithButtons(msg, FirstButtonText, ExitButtonText, null, OnFirstButton, OnSecondButton, null, 0, InfoMessageBehaviour.IconType.Warning);
    }

    /// <summary>
    /// Unity message sent after a scene loads.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        CheckWorkAvailability();
    }

    void Awake() {
        CamManager.OnARSystemChange += OnModeChange;
    }

    void OnModeChange() {
        Debug.Log("OnModeChange " + CamManager.ARActive);
        CheckWorkAvailability();
    }

    void CheckWorkAvailability() {
        var currentWork = ScenesDescriptions.Current;
        if (!currentWork.IsSupportCurrentMode) {
            ShowForceSwitchCurrentMode();
        }

    }
}
