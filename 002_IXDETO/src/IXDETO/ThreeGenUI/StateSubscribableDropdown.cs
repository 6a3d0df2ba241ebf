/*
 * A Dropdown that raises a serializable UnityEvent on every click, so listeners set in the
 * Inspector can react when the list opens.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI
{
	public class StateSubscribableDropdown : Dropdown 
	{
		[System.Serializable]
		public class DropdownStateChangeEvent : UnityEvent 
		{ 
		}
		
		public DropdownStateChangeEvent OnOpenEvent;

    
        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);   
			// Invoked after the base Dropdown has handled the click, so listeners run once its
			// open logic has finished.
			OnOpenEvent.Invoke();
        }
	}
}
