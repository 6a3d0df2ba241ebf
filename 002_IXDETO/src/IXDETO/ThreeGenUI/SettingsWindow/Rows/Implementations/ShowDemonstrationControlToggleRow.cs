/*
 * Toggle row that shows the ShowDemoControls interface setting and writes it on every change.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class ShowDemonstrationControlToggleRow : ToggleRow
	{
		protected override bool Value => BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value;

		protected override void OnToggleValueChange(bool value)
		{
			BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value = value;
		}
	}
}
