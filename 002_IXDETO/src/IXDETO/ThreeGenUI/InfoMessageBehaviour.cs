/*
 * Controls one info message popup. Awake finds the message Text and the button container by child
 * path, hides every button and the container, and sets the warning icon. Callers then fill in the
 * text, the icon and the buttons, and Run starts the lifetime countdown. Buttons are addressed by
 * an integer id that is matched against the button GameObject's name. Every button setter
 * reactivates the container, so it shows only once a button is configured. Removal goes through
 * the DisappearByLifeTime component on the same object.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI
{
    using UnityEngine;
    using System.Linq;

    public class InfoMessageBehaviour: MonoBehaviour
    {
        private InfoMessageIconController infoMessageIconController;
        private UnityEngine.UI.Button[] buttons;
        private UnityEngine.UI.Text messageText;
        private Transform buttonContainer;

        /// <summary>
        /// Callers set this before Run. A value of zero or less makes StartLifeTime schedule
        /// nothing, so the message stays up.
        /// </summary>
        public float LifeTime = InfoMessage.DefaultLifeTime;

        public enum IconType
        {
            Warning,
            Error,
            Info
        }

        public void StartLifeTime()
        {
            if (LifeTime > 0f)
            {
                GetComponent<DisappearByLifeTime>().DissapearIn(LifeTime);
            }
        }

        public void Run()
        {
            StartLifeTime();
        }

        /// <summary>
        /// Makes the same call as Disappear, with a zero delay; its no-argument signature lets it
        /// be passed directly as a button action.
        /// </summary>
        public void StopNow()
        {
            GetComponent<DisappearByLifeTime>().DissapearIn(0f);
        }

        public void Disappear()
        {
            GetComponent<DisappearByLifeTime>().DissapearIn(0f);
        }

        public void SetMessage(string message)
        {
            messageText.text = message;
        }

        public void SetButtonText(int buttonId, string text)
        {
            buttonContainer.gameObject.SetActive(true);
            GetButtonById(buttonId).GetComponentInChildren<UnityEngine.UI.Text>().text = text;
        }

        public void SetButtonActive(int buttonId, bool active)
        {
            buttonContainer.gameObject.SetActive(true);
            GetButtonById(buttonId).gameObject.SetActive(active);
        }

        public void SetButtonAction(int id, System.Action action)
        {
            buttonContainer.gameObject.SetActive(true);
            // Listeners accumulate, so calling this twice for one id makes a click run both
            // actions.
            GetButtonById(id).onClick.AddListener(action.Invoke);
        }

        public void SetWarningIcon()
        {
            infoMessageIconController.SetSprite(InfoMessage.WarningIcon);
        }

        public void SetErrorIcon()
        {
            infoMessageIconController.SetSprite(InfoMessage.ErrorIcon);
        }

        public void SetInfoIcon()
        {
            infoMessageIconController.SetSprite(InfoMessage.InfoIcon);
        }

        public void SetIcon(IconType type)
        {
            switch (type)
            {
                case IconType.Error: 
                    SetErrorIcon();
                    break;
                case IconType.Info: 
                    SetInfoIcon();
                    break;
                case IconType.Warning: 
                    SetWarningIcon();
                    break;
                default: SetWarningIcon();
                    break;
            }
        }

        private void Awake()
        {
            infoMessageIconController = GetComponentInChildren<InfoMessageIconController>();
            messageText = transform.FindChild("Back/FirstLine/Message").GetComponent<UnityEngine.UI.Text>();
            buttonContainer = transform.FindChild("Back/ButtonsContainer");
            // Gathered before the loop below deactivates the buttons, since
            // GetComponentsInChildren without an argument skips inactive children.
            buttons = buttonContainer.GetComponentsInChildren<UnityEngine.UI.Button>();
            Image firstLine = transform.FindChild("Back").GetComponent<Image>();
            foreach (UnityEngine.UI.Button bt in buttons)
            {
                bt.gameObject.SetActive(false);
            }
            buttonContainer.gameObject.SetActive(false);
            SetWarningIcon();
        }
        
        private UnityEngine.UI.Button GetButtonById(int id)
        {
            // Matches by GameObject name, so id 1 finds the button named "1". If no name matches,
            // the result is null.
            return buttons.ToList().Find(x => x.name == id.ToString());
        }
    } 
}
