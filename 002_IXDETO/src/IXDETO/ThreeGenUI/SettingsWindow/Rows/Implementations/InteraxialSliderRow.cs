/*
 * Slider row bound to the stereo Interaxial setting: its range and starting value come from the
 * setting, and each slider move writes the new value back at once.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations
{
	public class InteraxialSliderRow : SliderRow
	{
		protected override float MinValue => BaseSettings<Stereo3DSettings>.Instance.Interaxial.Min;
		protected override float MaxValue => BaseSettings<Stereo3DSettings>.Instance.Interaxial.Max;
		protected override float Value => BaseSettings<Stereo3DSettings>.Instance.Interaxial.Value;

		protected override void OnSliderValueChanged(float value)
		{
			BaseSettings<Stereo3DSettings>.Instance.Interaxial.Value = value;
		}
	}
}
