/*
 * Offers every GraphicSettings.Smooth value, in declaration order with localized names, and writes
 * the chosen one to SmoothType. OnDropdownValueChange maps the picked index back by rebuilding the
 * list, so index i always means the i-th declared value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class AntialiasingDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new AntialiasingOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<GraphicSettings>.Instance.SmoothType.Value = (Options[value] as AntialiasingOptionData).Antialiasing;
		}

		private class AntialiasingOptionData : DefaultOptionData
		{
			public GraphicSettings.Smooth Antialiasing { get; private set; }

			public override List<Dropdown.OptionData> CreateList()
			{
				return Enum.GetValues(typeof(GraphicSettings.Smooth)).Cast<GraphicSettings.Smooth>().Select(smooth => new AntialiasingOptionData {Antialiasing = smooth, text = smooth.LocalizedName()}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				var options = CreateList();

				// Linear search for the stored value; if SmoothType holds the third declared value
				// this returns 2, and no match falls back to 0.
				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is AntialiasingOptionData antialiasingOption && BaseSettings<GraphicSettings>.Instance.SmoothType.Value == antialiasingOption.Antialiasing)
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
