/*
 * One tutorial list entry. A click sends its Event string to TutorialFsm and blocks the parent
 * CanvasGroup for 2 seconds. The entry can be marked passed, which shows its icon, or highlighted
 * as current with a given text colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.Tutorial
{
    public class TutorialListButton : MonoBehaviour
    {
        public PlayMakerFSM TutorialFsm;

        public string Event;

        public bool Passed { get; private set; }

        private Image icon;

        private Text text;

        private Color defaultTextColor;

        public void SetAsPassed()
        {
            icon.enabled = true;
            Passed = true;
        }

        public void SetCurrent(Color color)
        {
            text.color = color;
        }

        public void ResetCurrent()
        {
            text.color = defaultTextColor;
        }

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClick);
            icon = GetComponentInChildren<Image>();
            icon.enabled = false;
            text = GetComponentInChildren<Text>();
            // Saved so that ResetCurrent can restore it after a highlight.
            defaultTextColor = text.color;
        }

        private void OnButtonClick()
        {
            TutorialFsm.SendEvent(Event);
            DisableRoot();
            // Calls EnableRoot by its name, so renaming that method breaks the re-enable without a
            // compile error.
            Invoke("EnableRoot", 2f);
        }

        private void DisableRoot()
        {
            GetComponentInParent<CanvasGroup>().interactable = false;
        }

        private void EnableRoot()
        {
            GetComponentInParent<CanvasGroup>().interactable = true;
        }
    }
}
