/*
 * Drives a pressable menu whose buttonsList panel is shown while pressed and hidden when focus
 * moves elsewhere. It also handles the back, stage-reload, settings and quit buttons, each of
 * which unpresses the menu through OnClick and hides the list.
 */
using UnityEngine;

public class Menu : ParentMenu, FocusController.IFocusable {

    public GameObject buttonsList;

    public void OnReceiveFocus() {
    }

    /// <summary>
    /// Called when another component takes focus; a menu that is still pressed at that moment is
    /// released through OnClick.
    /// </summary>
    public void OnLostFocus() {
        if (IsPressed) {
            OnClick();
        }
        if (buttonsList != null) {
            buttonsList.SetActive(false);
        }
    }

    public void BackButtonPress() {
        // Outside MainScene the running lab or demo activity is stopped before MainScene loads;
        // inside it, the main menu is only reopened if it is hidden.
        if (Application.loadedLevelName != "MainScene") {
            GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
            GUIManager.Instance.SceneLoaderGui.LoadLevel("MainScene");
        } else if (GUIManager.Instance.MainMenu.Visibility == false) {
            GUIManager.Instance.MainMenu.Visibility = true;
        }
        UnPressButton();
    }

    public void StageButtonPress() {
        GUIManager.Instance.SceneLoaderGui.LoadLevel(Application.loadedLevelName);
        UnPressButton();
    }

    public void SettingButtonPress() {
        IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible = true;
        UnPressButton();
    }

    public void QuitButtonPress() {
        UnPressButton();
        GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
        Application.Quit();
    }

    #region override

    protected override void CustomStart() {
        base.CustomStart();

        // Each press-state change syncs the list with IsPressed and takes focus, which is what
        // later lets OnLostFocus close the list.
        onPressChange += () => {
            OnPress();
        };
    }

    #endregion override


    #region private

    private void OnPress() {
        if (buttonsList != null) {
            buttonsList.SetActive(IsPressed);
        }
        GUIManager.Instance.FocusController.Focus(this);
    }

    private void UnPressButton() {
        OnClick();
        buttonsList.SetActive(false);
    }

    #endregion private
}
