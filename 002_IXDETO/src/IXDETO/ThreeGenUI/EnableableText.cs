/*
 * Dims a Text when Enable is set to false by multiplying its color by DisableMultiplyColor.
 * Re-enabling restores the color saved at the moment of disabling.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI
{
    [RequireComponent(typeof(Text))]
    public class EnableableText : MonoBehaviour
    {
        public Color DisableMultiplyColor;

        private Text targetText;

        private Color cashedDefaultColor;

        private bool enable = true;

        public bool Enable
        {
            get { return enable; }
            set
            {
                // Only an actual change applies a color, so setting false twice cannot cache an
                // already dimmed color.
                if (enable != value)
                {
                    enable = value;

                    OnEnableChange(enable);
                }
            }
        }

        private void OnEnableChange(bool value)
        {
            if (value)
            {
                targetText.color = cashedDefaultColor;
            }
            else
            {
                cashedDefaultColor = targetText.color;

                // Multiplies per channel; e.g. white times (0.5, 0.5, 0.5, 1) gives mid grey at
                // full opacity.
                targetText.color = cashedDefaultColor*DisableMultiplyColor;
            }
        }

        private void Start()
        {
            // A disabled state can only come from the setter, which has already dimmed the color.
            if (Enable)
            {
                OnEnableChange(Enable);
            }
        }

        private void Awake()
        {
            targetText = GetComponent<Text>();

            cashedDefaultColor = targetText.color;
        }
    }
}
