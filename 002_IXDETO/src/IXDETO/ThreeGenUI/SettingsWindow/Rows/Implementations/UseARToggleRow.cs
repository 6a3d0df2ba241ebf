/*
 * Toggle row that shows the UseAR setting of ARSettings and writes it on every change.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class UseARToggleRow : ToggleRow
	{
		protected override bool Value => BaseSettings<ARSettings>.Instance.UseAR.Value;

		protected override void OnToggleValueChange(bool value)
		{
			BaseSettings<ARSettings>.Instance.UseAR.Value = value;
		}
	}
}
