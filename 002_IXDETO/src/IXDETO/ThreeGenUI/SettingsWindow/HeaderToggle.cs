/*
 * Binds one header tab toggle to a Section and, when it turns on, shows its ContentController
 * through the parent SettingsWindowHeader. Init must run before any value change, because it sets
 * the parent header reference.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class HeaderToggle : MonoBehaviour
	{
		public ContentController Content;

		private SettingsWindowHeader parentHeader;

		private Toggle targetToggle;
		private Text label;

		public void Init(Section section)
		{
			parentHeader = GetComponentInParent<SettingsWindowHeader>();

			targetToggle = gameObject.GetComponent<Toggle>();
			targetToggle.group = gameObject.GetComponentInParent<ToggleGroup>();
			targetToggle.isOn = section.IsOn;
			targetToggle.interactable = section.IsInteractable;

			label = gameObject.GetComponentInChildren<Text>();
			label.text = section.Header;
		}

		public void OnToggleValueChange(bool value)
		{
			// Turning off is ignored; the toggle group turns another toggle on, and that toggle
			// performs the switch.
			if (Content && value)
			{
				parentHeader.CurrentContentController = Content;
			}
		}
	}
}
