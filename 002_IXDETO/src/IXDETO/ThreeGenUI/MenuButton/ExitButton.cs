/*
 * On click, stops the current lab or demo action through GUIManager, then quits the application.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.MenuButton
{
    public class ExitButton : BaseDropButton
    {
        protected override void OnClick()
        {
            Debug.Log("OnClick ExitButton");
            global::GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
            Application.Quit();
        }
    }
}
