/*
 * On click, reloads the currently loaded level through GUIManager. The button is disabled while
 * the loaded level is MainScene, which is checked on Start and each time the button is enabled.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.MenuButton
{
    public class RestartButton : BaseDropButton
    {
        protected override void OnClick()
        {
            Debug.Log("OnClick RestartButton");
            global::GUIManager.Instance.SceneLoaderGui.LoadLevel(Application.loadedLevelName);
        }

	    protected override void  Start ()
	    {
		    base.Start();
		    CheckLevel();
	    }


	    void OnEnable()
	    {
		    CheckLevel();
	    }

	    private void CheckLevel()
	    {
			EnableButton = Application.loadedLevelName != "MainScene";
		    Debug.Log(EnableButton);
	    }
    }
}
