/*
 * Dropdown row whose entries and selected index come from a new DefaultOptionData each time
 * Options or Value is read, so they reflect the settings at that moment.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public abstract class DefaultDropdownRow : DropdownRow
	{
		protected abstract DefaultOptionData OptionData { get; }

		protected override List<Dropdown.OptionData> Options => OptionData.CreateList();
		protected override int Value => OptionData.CurrentValue();

		protected abstract class DefaultOptionData : Dropdown.OptionData
		{
			public abstract List<Dropdown.OptionData> CreateList();
			public abstract int CurrentValue();
		}
	}
}
