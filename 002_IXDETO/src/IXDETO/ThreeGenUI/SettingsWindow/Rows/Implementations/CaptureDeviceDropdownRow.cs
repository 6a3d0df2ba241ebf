/*
 * Lists capture device names from MainCam.PossibleValues and stores the picked name in MainCam.
 * Picks are mapped by rebuilding the list, so an index stays right only while PossibleValues keeps
 * its order between showing and choosing.
 */
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class CaptureDeviceDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new CaptureDeviceOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<VideoSettings>.Instance.MainCam.Value = Options[value].text;
		}

		private class CaptureDeviceOptionData : DefaultOptionData
		{
			public override List<Dropdown.OptionData> CreateList()
			{
				return BaseSettings<VideoSettings>.Instance.MainCam.PossibleValues.Select(device => new CaptureDeviceOptionData {text = device}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is CaptureDeviceOptionData deviceOption && deviceOption.text == BaseSettings<VideoSettings>.Instance.MainCam.Value)
					{
						return i;
					}
				}

				// A stored device missing from the current list, or an empty list, selects index
				// 0.
				return 0;
			}
		}
	}
}
