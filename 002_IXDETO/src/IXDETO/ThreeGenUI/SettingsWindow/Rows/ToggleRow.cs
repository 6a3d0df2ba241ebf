/*
 * Toggle row that sets its Toggle from the overridable Value in Init and forwards user changes to
 * OnToggleValueChange; the base value is false.
 */
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public class ToggleRow : ContentWindowRow
	{
		public Toggle Toggle { get; private set; }

		protected virtual bool Value => false;

		public override void Init(Option option)
		{
			base.Init(option);

			// Set before the listener is added so the first Init does not write the initial state
			// back.
			Toggle.isOn = Value;

			Toggle.onValueChanged.AddListener(OnToggleValueChange);
		}

		protected virtual void OnToggleValueChange(bool value)
		{
		}

		protected override void Awake()
		{
			base.Awake();

			Toggle = GetComponentInChildren<Toggle>();
		}
	}
}
