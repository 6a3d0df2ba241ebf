/*
 * Shows tutorial stage progress. SetStage swaps the icon and highlights the matching child button,
 * SetAsPassed ticks a button, and IsAllPassed reports whether every child button has passed.
 * Buttons and icon are found in Start, so calls must come after it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.Tutorial
{
    public class TutorialList : MonoBehaviour
    {
        public Color ActiveTextColor;

        public Sprite[] StageIcons;

        public bool IsAllPassed
        {
            get
            {
                if (buttons == null || buttons == null)
                    return false;
                List<TutorialListButton> list = buttons.ToList();
                // With no child buttons the list is empty, and TrueForAll returns true.
                return list.TrueForAll(x => x.Passed);
            }
        }

        private TutorialListButton[] buttons;

        private Image icon;

        private TutorialListButton current;

        public void SetStage(int stage)
        {
            // stage indexes both StageIcons and the child buttons in hierarchy order, so both need
            // an entry for it.
            icon.sprite = StageIcons[stage];
            if (current)
                current.ResetCurrent();
            current = buttons[stage];
            current.SetCurrent(ActiveTextColor);
        }

        public void SetAsPassed(int passedStage)
        {
            buttons[passedStage].SetAsPassed();
        }

        private void Start()
        {
            buttons = GetComponentsInChildren<TutorialListButton>();
            icon = transform.Find("Icon").GetComponent<Image>();
        }
    }
}
