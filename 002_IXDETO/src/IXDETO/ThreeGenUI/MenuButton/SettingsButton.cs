/*
 * Drop button that, on click, makes the settings window visible through SettingsWindowTool.
 */
using IXDETO.ThreeGenUI.SettingsWindow;

namespace IXDETO.ThreeGenUI.MenuButton
{
    using UnityEngine;

    public class SettingsButton : BaseDropButton
    {
        protected override void OnClick()
        {
            Debug.Log("OnClick SettingsButton");
            SettingsWindowTool.Visible = true;
        }
    }
}
