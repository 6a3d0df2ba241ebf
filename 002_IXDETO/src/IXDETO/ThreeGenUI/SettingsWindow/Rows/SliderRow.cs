/*
 * Slider row that sets range and value in Init from the overridable MinValue, MaxValue and Value,
 * then forwards moves to OnSliderValueChanged; the defaults are 0 to 1, starting at 0.5.
 */
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public class SliderRow : ContentWindowRow
	{
		private UnityEngine.UI.Slider slider;

		protected virtual float MinValue => 0f;
		protected virtual float MaxValue => 1f;
		protected virtual float Value => 0.5f;

		public override void Init(Option option)
		{
			base.Init(option);

			// Bounds go first because the slider clamps its value to the current range; setting
			// Value first would clamp, say, 5 to the default maximum of 1.
			slider.minValue = MinValue;
			slider.maxValue = MaxValue;
			slider.value = Value;

			// Added after the initial value is set, so the first Init does not echo that value
			// back to the setting.
			slider.onValueChanged.AddListener(OnSliderValueChanged);
		}

		protected virtual void OnSliderValueChanged(float value)
		{
		}

		protected override void Awake()
		{
			base.Awake();

			slider = GetComponentInChildren<UnityEngine.UI.Slider>();
		}
	}
}
