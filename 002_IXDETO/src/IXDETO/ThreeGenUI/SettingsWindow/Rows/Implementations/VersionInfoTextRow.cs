/*
 * Text row showing VersionTool.Info.Version, written after base Init so it replaces the Option's
 * Parameters.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class VersionInfoTextRow : TextRow
	{
		public override void Init(Option option)
		{
			base.Init(option);

			Text = VersionTool.Info.Version;
		}
	}
}
