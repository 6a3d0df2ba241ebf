/*
 * Dropdown row that fills its Dropdown in Init from the overridable Options and Value and routes
 * user picks to OnDropdownValueChange; the base offers one fixed entry at index 0.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public class DropdownRow : ContentWindowRow
	{
		public Dropdown Dropdown { get; private set; }

		protected virtual List<Dropdown.OptionData> Options => new List<Dropdown.OptionData> {new Dropdown.OptionData("Опция недоступна")};

		protected virtual int Value => 0;

		public override void Init(Option option)
		{
			base.Init(option);

			Dropdown.options = Options;
			Dropdown.value = Value;

			// Init reruns on ReInit, so old handlers are cleared to keep one handler per row.
			Dropdown.onValueChanged.RemoveAllListeners();
			Dropdown.onValueChanged.AddListener(OnDropdownValueChange);
		}

		protected virtual void OnDropdownValueChange(int value)
		{
		}

		protected override void Awake()
		{
			base.Awake();

			Dropdown = GetComponentInChildren<Dropdown>();
		}
	}
}
