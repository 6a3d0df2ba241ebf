/*
 * Lists the names in Language.PossibleValues and stores the picked name as the Language setting.
 * Matching is by exact text both ways. The current language is selected only if its string equals
 * one of the possible values; otherwise the first entry shows.
 */
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class LanguageDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new LanguageOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<InterfaceSettings>.Instance.Language.Value = Options[value].text;
		}

		private class LanguageOptionData : DefaultOptionData
		{
			public override List<Dropdown.OptionData> CreateList()
			{
				return BaseSettings<InterfaceSettings>.Instance.Language.PossibleValues.Select(value => new LanguageOptionData {text = value}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i].text == BaseSettings<InterfaceSettings>.Instance.Language.Value)
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
