/*
 * Drives a clickable AR-status indicator. Its sprite shows one of three states, chosen from
 * CamManager.ARActive and the detection flag of marker event 0. Clicking it asks ModeSwitcherTool
 * to switch mode. Start subscribes to the detection and AR-system events, then runs the AR handler
 * once so the sprite is correct before any event fires. Each AR change also starts a coroutine
 * that waits for Stereo3D to exist and copies the saved stereo mode into it. On iPhone and Android
 * the object deactivates itself as soon as it is enabled.
 */
using System.Collections;
using UnityEngine;

namespace IXDETO
{
    public class MarkerIndicator : MonoBehaviour, GUIManager.IGUIComponent
    {
        private const string ArucoOn = "non_classic_marker_on";
        private const string ArucoOff = "non_classic_marker_off";
        private const string ArModeOff = "ar_mode_off";

        public UISprite Sprite;
        public UILabel Label;
        /// <summary>
        /// Last value reported by OnDetectedChanged; it only affects the sprite while AR is active.
        /// </summary>
        private bool isDetection;

        public void SwitchMarkers()
        {
        }

        public void Default()
        {
        }

        private void SetCurrentState()
        {
            if (Sprite != null)
            {
                if (CamManager.ARActive)
                {
                    Sprite.spriteName = isDetection ? ArucoOn : ArucoOff;
                }
                else
                {
                    Sprite.spriteName = ArModeOff;
                }
            }
        }

        private void OnEnable()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            MarkerObjectsBehaviour.Event(0).OnDetectedChanged += OnDetectedChanged;
            CamManager.OnARSystemChange += OnArSystemChange;
            OnArSystemChange();
        }

        private void OnArSystemChange()
        {
            SetCurrentState();
            StartCoroutine(DefferedCheck3d());
        }

        private void OnDetectedChanged(bool isDetect)
        {
            isDetection = isDetect;
            SetCurrentState();
        }

        private void OnClick()
        {
            SwitchAR();
        }

        private void SwitchAR()
        {
            // Only a successful switch applies the AR settings and starts the 1.5 s dimmed
            // cooldown; a refused switch leaves the indicator untouched.
            if (ModeSwitcherTool.TrySwitchMode())
            {
                BaseSettings<ARSettings>.Instance.Apply();
                
                SetSpriteAlpha(0.5f);
                SetLabelAlpha(0.5f);
                // The sprite's collider stays off until DefferedCheck turns it back on, so no
                // clicks are received through it during the dimmed period.
                Sprite.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(DefferedCheck());
            }
        }

        private IEnumerator DefferedCheck()
        {
            yield return new WaitForSeconds(1.5f);
            SetSpriteAlpha(1f);
            SetLabelAlpha(1f);
            Sprite.GetComponent<BoxCollider>().enabled = true;
        }

        private IEnumerator DefferedCheck3d()
        {
            // Polls every 0.1 s because Stereo3D.Instance may not exist yet when the AR system
            // changes; the loop ends on the first check where it does.
            while (!Stereo3D.Instance)
            {
                yield return new WaitForSeconds(0.1f);
            }
            Stereo3D.Instance.stereoMode = BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value;
        }

        private void SetSpriteAlpha(float alpha)
        {
            Sprite.color = new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, alpha);
        }

        private void SetLabelAlpha(float alpha)
        {
            Label.color = new Color(Label.color.r, Label.color.g, Label.color.b, alpha);
        }

        private void SetEnable(bool enable)
        {
            // Unlike SwitchAR, this toggles the collider on this GameObject, not the one on
            // Sprite.
            GetComponent<BoxCollider>().enabled = enable;
            SetLabelAlpha(enable ? 1f : 0.5f);
            SetSpriteAlpha(enable ? 1f : 0.5f);
        }

        private void OnLevelWasLoaded(int level)
        {
            // After every level load the indicator is clickable and fully opaque only when the
            // current work supports both modes; otherwise it is dimmed to half alpha.
            SetEnable(ModeSwitcherTool.IsCurrentWorkSupportBothMode);
        }
    }
}
