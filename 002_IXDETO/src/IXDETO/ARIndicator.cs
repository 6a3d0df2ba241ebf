/*
 * Shows whether AR is on with a sprite and asks ModeSwitcherTool to switch mode when clicked. The
 * sprite name follows CamManager.OnARSystemChange, not the click itself, so it stays as authored
 * until that event first fires after Start.
 */
using System.Collections;
using System.Collections.Generic;

using IXDETO.ThreeGenUI;

using UnityEngine;

namespace IXDETO
{
    public class ARIndicator : MonoBehaviour
    {
        public UISprite TargetSprite;

        private const string AROn = "ar_mode_on";
        private const string AROff = "ar_mode_off";

        private void Start()
        {
            CamManager.OnARSystemChange += OnArSystemChange;
        }

        private void OnArSystemChange()
        {
            SetCurrentState(CamManager.ARActive);
        }

        private void Update()
        {

        }

        private void OnClick()
        {
            Debug.Log("SwitchAR");
            SwitchAR();
        }

        private void SwitchAR()
        {
            if (ModeSwitcherTool.TrySwitchMode())
            {
                // After an accepted switch, the sprite is half-transparent and its collider is
                // off, which blocks further clicks until DefferedCheck restores both 1.5 seconds
                // later.
                TargetSprite.color = new Color(TargetSprite.color.r, TargetSprite.color.g, TargetSprite.color.b, 0.5f);
                TargetSprite.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(DefferedCheck());
            }
        }

        private IEnumerator DefferedCheck()
        {
            yield return new WaitForSeconds(1.5f);
            TargetSprite.color = new Color(TargetSprite.color.r, TargetSprite.color.g, TargetSprite.color.b, 1.0f);
            TargetSprite.GetComponent<BoxCollider>().enabled = true;
        }

        private void SetCurrentState(bool on)
        {
            // TargetSprite may be unassigned, and then the event changes nothing.
            if (TargetSprite != null)
                TargetSprite.spriteName = (on) ? AROn : AROff;
        }
    }
}
