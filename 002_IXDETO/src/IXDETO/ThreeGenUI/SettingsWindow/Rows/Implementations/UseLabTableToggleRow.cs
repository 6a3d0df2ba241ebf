/*
 * Toggle row that shows the UseLabTable setting of ARSettings and writes it on every change.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class UseLabTableToggleRow : ToggleRow
	{
		protected override bool Value => BaseSettings<ARSettings>.Instance.UseLabTable.Value;

		protected override void OnToggleValueChange(bool value)
		{
			BaseSettings<ARSettings>.Instance.UseLabTable.Value = value;
		}
	}
}
