/*
 * Toggles a drop list each time its button is clicked; Awake hides the list first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.MenuButton
{
    public class MenuButton : MonoBehaviour, ISelectHandler, IDeselectHandler
    {
        public GameObject DropList;

        public bool DropListVisibility
        {
            get { return DropList.activeInHierarchy; }
            set { DropList.SetActive(value); }
        }

        public void OnSelect(BaseEventData eventData)
        {

        }

        public void OnDeselect(BaseEventData eventData)
        {
            // Hiding waits 0.2 seconds, so the list stays up briefly after selection moves away.
            // The method is invoked by its string name, so renaming DefferedDeselect breaks this
            // call.
            Invoke("DefferedDeselect", 0.2f);
            
        }

        private void Awake()
        {
            DropListVisibility = false;
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            DropListVisibility = !DropListVisibility;
        }

        void DefferedDeselect()
        {
            DropListVisibility = false;
        }
    }
}
