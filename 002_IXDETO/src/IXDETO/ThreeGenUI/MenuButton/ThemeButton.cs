/*
 * On click, returns to MainScene, stopping the current lab or demo action first. Inside MainScene,
 * a click only reopens a hidden main menu. The button is disabled while the main menu is visible,
 * synced at Start and on each MainMenu visibility change.
 */
namespace IXDETO.ThreeGenUI.MenuButton
{
    using UnityEngine;

    public class ThemeButton : BaseDropButton
    {
        protected override void OnClick()
        {
            Debug.Log("OnClick ThemeButton");
		    if (Application.loadedLevelName != "MainScene")
		    {
		        global::GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
				global::GUIManager.Instance.SceneLoaderGui.LoadLevel("MainScene");
		    }
            else if (!global::GUIManager.Instance.MainMenu.Visibility)
		    {
				global::GUIManager.Instance.MainMenu.Visibility = true;
            }
        } 

	    protected override void Start() {
			base.Start();
			OnMainMenuCloseEvent();
			global::GUIManager.Instance.MainMenu.OnVisibleChange += () => OnMainMenuCloseEvent();
		}

	    private void OnMainMenuCloseEvent ()
	    {
			EnableButton = !global::GUIManager.Instance.MainMenu.Visibility;
	    }
	}
}
