/*
 * Lists the graphics CurrentResolution.PossibleValues, each labelled by
 * OtherUtils.ResolutionToString with true, and stores the picked Resolution back. The label is
 * only for display; selection and matching use the Resolution each entry carries.
 */
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class ScreenResolutionDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new ScreenResolutionOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<GraphicSettings>.Instance.CurrentResolution.Value = (Options[value] as ScreenResolutionOptionData).Resolution;
		}

		private class ScreenResolutionOptionData : DefaultOptionData
		{
			public Resolution Resolution { get; private set; }

			public override List<Dropdown.OptionData> CreateList()
			{
				return BaseSettings<GraphicSettings>.Instance.CurrentResolution.PossibleValues.Select(resolution => new ScreenResolutionOptionData {text = OtherUtils.ResolutionToString(resolution, true), Resolution = resolution}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				// Rebuilds the list and returns the first index whose Resolution equals the
				// current one; a current resolution absent from the possible values shows index 0.
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is ScreenResolutionOptionData resolutionOption && resolutionOption.Resolution.Equals(BaseSettings<GraphicSettings>.Instance.CurrentResolution.Value))
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
