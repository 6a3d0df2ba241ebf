/*
 * Listens to the same object's CameraAvailableChecker tick and, while AR is active and the
 * settings window is closed, shows one warning dialog when the camera is unavailable. The
 * infoMessageBehaviour field holds the open dialog. Either dialog callback clears it, and so does
 * a level load, which lets a later tick show the dialog again.
 */
using IXDETO.ThreeGenUI;


using UnityEngine;

[RequireComponent(typeof(CameraAvailableChecker))]
public class CameraAvailableHandler : MonoBehaviour
{
    private InfoMessageBehaviour infoMessageBehaviour;

    private void Awake()
    {
        GetComponent<CameraAvailableChecker>().OnCheckTick.AddListener(Check);
    }

    private void Check(bool availability)
    {
        if (!CamManager.ARActive)
        {
            return;
        }

        if (IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible)
        {
            return;
        }

        if (!availability)
        {
            ShowFailureMessage();
        }
    }

    private void ShowFailureMessage()
    {
        // The null check keeps the once-a-second tick from stacking duplicate dialogs while one is
        // still open.
        if (infoMessageBehaviour == null)
        {
            infoMessageBehaviour = GenerateFailureMessage();
        }
    }

    private InfoMessageBehaviour GenerateFailureMessage()
    {
        return InfoMessageTool.ShowInfoMessageWithButtons(
            "Камера не обнаружена или занята другим приложением",
            "Настройки",
            "Без камеры",
            null,
            () =>
            {
                infoMessageBehaviour.StopNow();
                IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible = true;
                infoMessageBehaviour = null;
                return;
            },
            () =>
            {
                infoMessageBehaviour.StopNow();
                // Turning AR off makes later ticks return at the ARActive check, so the dialog
                // stops reappearing.
                CamManager.ARActive = false;
                infoMessageBehaviour = null;
                return;
            },
            null, 0f, InfoMessageBehaviour.IconType.Warning);
    }

    private void OnLevelWasLoaded(int level)
    {
        infoMessageBehaviour = null;
    }
}
