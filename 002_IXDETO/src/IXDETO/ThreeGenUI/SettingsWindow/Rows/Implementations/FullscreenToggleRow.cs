/*
 * Toggle row that shows the FullScreen graphics setting and writes it on each change.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class FullscreenToggleRow : ToggleRow
	{
		protected override bool Value => BaseSettings<GraphicSettings>.Instance.FullScreen.Value;

		protected override void OnToggleValueChange(bool value)
		{
			BaseSettings<GraphicSettings>.Instance.FullScreen.Value = value;
		}
	}
}
