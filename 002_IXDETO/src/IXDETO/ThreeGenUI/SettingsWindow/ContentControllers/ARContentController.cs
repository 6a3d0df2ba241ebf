/*
 * Settings page for AR. When the current work supports both modes, the lab table toggle is enabled
 * only while the AR toggle is off. A listener keeps the two in step, and an initial call with the
 * stored UseAR value sets the starting state. Otherwise both toggles are disabled. Apply applies
 * the rows, then ARSettings.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations;
using UnityEngine;

namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
    public class ARContentController : ContentController
    {
        UseARToggleRow useARToggle;
        UseLabTableToggleRow useTableToggle;
        public override void Init()
        {
            base.Init();
            useARToggle = GetComponentInChildren<UseARToggleRow>();
            useTableToggle = GetComponentInChildren<UseLabTableToggleRow>();
            if (ModeSwitcherTool.IsCurrentWorkSupportBothMode)
            {
                useARToggle.Toggle.onValueChanged.AddListener(Setup);
                Setup(BaseSettings<ARSettings>.Instance.UseAR.Value);
            }
            else
            {
                useARToggle.SetEnable(false);
                useTableToggle.SetEnable(false);
            }
        }

        public override void Apply()
        {
            base.Apply();
            BaseSettings<ARSettings>.Instance.Apply();
        }

        private void Setup(bool useAR)
        {
            useTableToggle.SetEnable(!useAR);
        }
    }
}
