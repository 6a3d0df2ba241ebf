/*
 * Drives an unattended demo loop while Use is on. Five seconds after the demo buttons appear it
 * clicks the next demo, and five seconds after the measure button is enabled it clicks that
 * button. The arrow keys load the previous or next demo scene, and Ctrl+Shift+Alt+A toggles Use
 * and announces the new state. Every delayed click checks Use again when it fires, so turning Use
 * off also cancels pending clicks.
 */
using System.Collections;
using System.Collections.Generic;

using IXDETO.ThreeGenUI;

using UnityEngine;

namespace IXDETO
{
    public class AutoClicker : MonoBehaviour
    {
        public bool Use;

        private void Start()
        {
            // Measure-button subscription is made here only while Use is on; the hotkey adds or
            // removes it afterwards.
            GUIManager.Instance.KeyHandler.OnCTRLShiftAltA += OnCtrlShiftAltA;
            GUIManager.Instance.KeyHandler.LeftArrowKeyUp += OnLeftArrowKeyUp;
            GUIManager.Instance.KeyHandler.RightArrowKeyUp += OnRightArrowKeyUp;
            if (Use)
            {
                GUIManager.Instance.MeasureButton.onButtonEnable += OnMeasureButtonEnable;
            }
            GUIManager.Instance.DemoButtons.OnVisibleChange += OnDemoButtonVisibleChange;
        }

        private void OnDemoButtonVisibleChange()
        {
            if (GUIManager.Instance.DemoButtons.Visible)
            {
                // The coroutine is started by its method name, so renaming the method breaks this
                // call without a compile error.
                StartCoroutine("DefferedClickOnNextDemoButton");
            }
        }

        private void OnRightArrowKeyUp()
        {
            MetaInfo.SceneMetaInfoBuild build;

            // NextDemo reports through its return value whether a build was found, and when it
            // returns false nothing is loaded.
            if (Use && MainMenuInfoContainer.NextDemo(out build))
            {
                GUIManager.Instance.SceneLoaderGui.LoadLevel(build);
            }
        }

        private void OnLeftArrowKeyUp()
        {
            MetaInfo.SceneMetaInfoBuild build;

            if (Use && MainMenuInfoContainer.PreviousDemo(out build))
            {
                GUIManager.Instance.SceneLoaderGui.LoadLevel(build);
            }
        }

        private void OnMeasureButtonEnable()
        {
            StartCoroutine("DefferedClickOnMeasureButton");
        }

        private void OnCtrlShiftAltA()
        {
            this.Use = !this.Use;

            if (Use)
            {
                GUIManager.Instance.MeasureButton.onButtonEnable += OnMeasureButtonEnable;
                // Both delayed clicks start when Use is enabled. Their visibility checks are
                // opposite, so for a given demo-button visibility only one of them clicks.
                StartCoroutine("DefferedClickOnNextDemoButton");
                StartCoroutine("DefferedClickOnMeasureButton");
            }
            else
            {
                GUIManager.Instance.MeasureButton.onButtonEnable -= OnMeasureButtonEnable;
            }

            InfoMessageTool.ShowSimpleInfoMessage(Use ? "Включен автоматический режим переключения" : "Автоматический режим переключения выключен", 1f);
        }

        private void Update()
        {

        }

        private IEnumerator DefferedClickOnNextDemoButton()
        {
            yield return new WaitForSeconds(5f);

            if (GUIManager.Instance.DemoButtons.Visible && Use)
            {
                GUIManager.Instance.DemoButtons.ClickOnNextButton();
            }
        }

        private IEnumerator DefferedClickOnMeasureButton()
        {
            yield return new WaitForSeconds(5f);
            if (!GUIManager.Instance.DemoButtons.Visible && Use)
            {
                GUIManager.Instance.MeasureButton.ClickHandle(true);
            }
        }
    }
}
