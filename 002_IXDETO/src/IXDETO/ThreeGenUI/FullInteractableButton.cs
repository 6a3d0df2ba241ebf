/*
 * Extends the UI Button so that changing interactability through Interactable also recolors the
 * child label. Awake keeps the label's colour as the enabled colour, and disableColor is used
 * while the button is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI
{
    public class FullInteractableButton : Button
    {

        [SerializeField]
        private Color disableColor;

        new public bool Interactable
        {
            get { return interactable; }
            set
            {

                // Setting the current value again does nothing, and only changes made through this
                // property recolor the label.
                if (value != interactable)
                {
                    interactable = value;
                    OnInteractableChanged(interactable);
                }
            }
        }

        private Color defaultTextColor;

        Text label;

        protected void OnInteractableChanged(bool value)
        {
            label.color = value ? defaultTextColor : disableColor;
        }

        protected override void Awake()
        {
            base.Awake();
            label = GetComponentInChildren<Text>();
            defaultTextColor = label.color;
        }
    } 
}
