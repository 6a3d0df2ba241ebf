/*
 * Offers every GraphicSettings.GraphicsQuality value with its localized name and writes the chosen
 * one to GraphicsQualityLevel. Entries are built in enum declaration order on each call, so a
 * dropdown index maps back to the same quality when Options is rebuilt in OnDropdownValueChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class GraphicQualityDropdownRow : DefaultDropdownRow
	{
		protected override DefaultOptionData OptionData => new GraphicQualityOptionData();

		protected override void OnDropdownValueChange(int value)
		{
			BaseSettings<GraphicSettings>.Instance.GraphicsQualityLevel.Value = (Options[value] as GraphicQualityOptionData).Quality;
		}

		private class GraphicQualityOptionData : DefaultOptionData
		{
			public GraphicSettings.GraphicsQuality Quality { get; private set; }

			public override List<Dropdown.OptionData> CreateList()
			{
				return Enum.GetValues(typeof(GraphicSettings.GraphicsQuality)).Cast<GraphicSettings.GraphicsQuality>().Select(quality => new GraphicQualityOptionData {Quality = quality, text = quality.LocalizedName()}).Cast<Dropdown.OptionData>().ToList();
			}

			public override int CurrentValue()
			{
				// For example, if the stored level is the second declared value, the loop returns
				// 1; no match gives 0.
				var options = CreateList();

				for (var i = 0; i < options.Count; i++)
				{
					if (options[i] is GraphicQualityOptionData graphicQualityOption && BaseSettings<GraphicSettings>.Instance.GraphicsQualityLevel.Value == graphicQualityOption.Quality)
					{
						return i;
					}
				}

				return 0;
			}
		}
	}
}
