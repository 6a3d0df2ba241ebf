/*
 * Offers every Stereo3D.StereoMode value with its localized name and writes the chosen mode to
 * StereoMode. Options is rebuilt in declaration order on each read, so the index passed to
 * OnDropdownValueChange names the mode shown at that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class Stereo3DDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new Stereo3DOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			// A type test rather than a cast: an entry of another type is skipped instead of
			// throwing.
			if (Options[value] is Stereo3DOptionData option)
			{
				BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value = option.SourceMode;
			}
		}

		private class Stereo3DOptionData : DefaultOptionData
		{
			public Stereo3D.StereoMode SourceMode { get; private set; }

			public override List<Dropdown.OptionData> CreateList()
			{
				return Enum.GetValues(typeof(Stereo3D.StereoMode)).Cast<Stereo3D.StereoMode>().Select(mode => new Stereo3DOptionData {SourceMode = mode, text = mode.LocalizedName()}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is Stereo3DOptionData option && option.SourceMode == BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value)
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
