/*
 * Colors an option's text with one color while its selectable is selected and with another
 * otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class OptionTextTransition : MonoBehaviour, ISelectHandler, IDeselectHandler
	{
		public Text  TargetText;
		public Color OnSelectColor;
		public Color OnDeselectColor;

		/// <inheritdoc />
		public void OnSelect(BaseEventData eventData)
		{
			TargetText.color = OnSelectColor;
		}

		/// <inheritdoc />
		public void OnDeselect(BaseEventData eventData)
		{
			TargetText.color = OnDeselectColor;
		}

		private void Awake()
		{
			// Starts in the deselected color; the event data is unused, so null is passed.
			OnDeselect(null);
		}
	}
}
