/*
 * Lists VideoSettings.VideoResolution.PossibleValues, labelled by OtherUtils.ResolutionToString
 * with false, and stores the picked Resolution. When the dropdown is a StateSubscribableDropdown,
 * VideoContentController rebuilds this list each time it opens.
 */
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class VideoResolutionDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new VideoResolutionOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<VideoSettings>.Instance.VideoResolution.Value = (Options[value] as VideoResolutionOptionData).Resolution;
		}

		private class VideoResolutionOptionData : DefaultOptionData
		{
			public Resolution Resolution { get; private set; }

			public override List<Dropdown.OptionData> CreateList()
			{
				return BaseSettings<VideoSettings>.Instance.VideoResolution.PossibleValues.Select(resolution => new VideoResolutionOptionData {Resolution = resolution, text = OtherUtils.ResolutionToString(resolution, false)}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				// Matches the current resolution with Equals against each entry; no match,
				// including an empty list, yields index 0.
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is VideoResolutionOptionData resolutionOption && resolutionOption.Resolution.Equals(BaseSettings<VideoSettings>.Instance.VideoResolution.Value))
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
