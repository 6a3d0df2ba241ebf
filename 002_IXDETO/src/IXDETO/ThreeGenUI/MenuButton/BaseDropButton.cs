/*
 * Base for drop-list menu buttons. Awake wires the Button's click to the virtual OnClick that
 * subclasses override and caches the CanvasGroup. Setting EnableButton to a new value switches the
 * group's interactability and dims it to half alpha while disabled. Repeated values are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using EventSystem = UnityEngine.EventSystems.EventSystem;

namespace IXDETO.ThreeGenUI.MenuButton
{
    public class BaseDropButton : MonoBehaviour
    {
        CanvasGroup canvasGroup;
        /// <summary>
        /// Starts true, so setting true before any change leaves the CanvasGroup untouched.
        /// </summary>
        bool isButtonEnabled = true;

        public bool EnableButton
        {
            get { return isButtonEnabled; }
            set
            {
                if (isButtonEnabled == value)
                {
                    return;
                }
                isButtonEnabled = value;
                SetCanvasGroupEnabled(isButtonEnabled);
            
            }
        }

        protected virtual void Awake()
        {
            GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick);
            canvasGroup = GetComponent<CanvasGroup>();
        }

        protected virtual void OnClick()
        {
            Debug.Log("OnClick");
        }

        

        protected virtual void Update()
        {
        }

        protected virtual void Start()
        {
        }


        private void SetCanvasGroupEnabled(bool isEnabled)
        {
            canvasGroup.interactable = isEnabled;
            canvasGroup.alpha = isEnabled ? 1f : 0.5f;
        }
    }
}
