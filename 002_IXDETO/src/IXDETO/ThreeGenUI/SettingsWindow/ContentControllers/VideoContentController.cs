/*
 * Refreshes the video section's resolution and capture-device dropdowns each time one is opened,
 * and applies video settings on Apply. Init finds both rows among the children and hooks their
 * open events. Each handler calls ReInit, which reruns the row's Init and rebuilds its list from
 * the current possible values.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations;

namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
	public class VideoContentController : ContentController
	{
		private VideoResolutionDropdownRow    videoResolutionDropdown;
		private CaptureDeviceDropdownRow      captureDropdown;

		public override void Apply()
		{
			base.Apply();

			BaseSettings<VideoSettings>.Instance.Apply();
		}

		public override void Init()
		{
			base.Init();

			videoResolutionDropdown = GetComponentInChildren<VideoResolutionDropdownRow>();
			captureDropdown = GetComponentInChildren<CaptureDeviceDropdownRow>();

			SetupVideoResolutionDropdown();
			SetupCaptureDeviceDropdown();
		}

		private void SetupVideoResolutionDropdown()
		{
			// Only a StateSubscribableDropdown exposes an open event; a plain Dropdown gets no
			// refresh and keeps the list built at Init.
			if (videoResolutionDropdown.Dropdown is StateSubscribableDropdown dropdown)
			{
				dropdown.OnOpenEvent.AddListener(OnVideoResolutionDropdownOpen);
			}
		}

		private void SetupCaptureDeviceDropdown()
		{
			if (captureDropdown.Dropdown is StateSubscribableDropdown dropdown)
			{
				dropdown.OnOpenEvent.AddListener(OnCaptureDeviceDropdownOpen);
			}
		}

		private void OnCaptureDeviceDropdownOpen()
		{
			captureDropdown.ReInit();
		}

		private void OnVideoResolutionDropdownOpen()
		{
			videoResolutionDropdown.ReInit();
		}
	}
}
