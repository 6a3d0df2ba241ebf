/*
 * Builds the video settings controls from named child panels and links them to the shared
 * VideoSettings instance: a capture device list, a resolution list and a two-camera check. Both
 * lists convert between their display strings and setting values inside their choice actions, then
 * call Change. Apply and Cancel act on the settings first, then rebuild the controls through
 * LoadSettings, which ends with UnChange.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class VideoSettingsPanel : ParentSettingsPanel
{
	public DropChoicer captureDeviceChoicer;//0
	public DropChoicer videoResolutionChoicer;//1
	public CheckButton twoCamsChecker;//2
	
	public override void LoadSettings ()
	{
		// Includes inactive panels. Duplicate GameObject names among them make ToDictionary throw.
		System.Collections.Generic.Dictionary<string, UIPanel> targetPanels = this.gameObject.GetComponentsInChildren<UIPanel> (true).ToDictionary (x => x.gameObject.name, x => x);
		// Each loader is handed the panel whose name carries the other control's label.
		LoadCaptureDeviceChoicer (targetPanels.Keys.Contains ("0_VideoResolutionPanel") ? targetPanels ["0_VideoResolutionPanel"] : null);
		LoadVideoResolutionChoicer (targetPanels.Keys.Contains ("1_CaptureDevicePanel") ? targetPanels ["1_CaptureDevicePanel"] : null);
		LoadTwoCamsChecker (targetPanels.Keys.Contains ("2_TwoCamsPanel") ? targetPanels ["2_TwoCamsPanel"] : null);
		this.UnChange ();
	}
	
	public override ApplyType Apply ()
	{
		ApplyType result = BaseSettings<VideoSettings>.Instance.Apply ();
		// Rebuilding after Apply makes the lists show the values the settings now hold.
		this.LoadSettings ();
		return result;
	}
	
	public override void Cancel ()
	{
		BaseSettings<VideoSettings>.Instance.Reset ();
		this.LoadSettings ();
	}

	private void LoadVideoResolutionChoicer(UIPanel targetPanel=null)
	{
		if (targetPanel == null)
			return;
		
		// Each possible resolution becomes one display string; the choice action parses the
		// selected string back with StringToResolution.
		string[] itemNames = BaseSettings<VideoSettings>.Instance
			.VideoResolution.PossibleValues
				.Select(
					x=> OtherUtils.ResolutionToString(x))
					.ToArray();
		string currentChoice = OtherUtils.ResolutionToString(BaseSettings<VideoSettings>.Instance.VideoResolution.Value);
		System.Action choiceAction = () => {
			var choicedResolution = OtherUtils.StringToResolution(videoResolutionChoicer.GetCurrentValue());
			// Matches on width and height only, so every other field of the stored value comes
			// from the list entry that was found.
			Resolution? resolution= BaseSettings<VideoSettings>.Instance.VideoResolution.PossibleValues.Find(x => x.height==choicedResolution.height && x.width==choicedResolution.width);
			if ( resolution.HasValue)
			{	BaseSettings<VideoSettings>.Instance.VideoResolution.Value=resolution.Value;}
			// Change runs whether or not a resolution value was stored.
			this.Change ("by LoadVideoResolutionChoicer in VideoSettingsPanel");
		};
		this.AddDropChoicer (targetPanel, 150, 170, itemNames, currentChoice, choiceAction,
			ref videoResolutionChoicer,true);
	}
	private void LoadCaptureDeviceChoicer (UIPanel targetPanel = null)
	{
		if (targetPanel == null)
			return;

		// Snapshot of the device names taken now, used for the initial items.
		var source = BaseSettings<VideoSettings>.Instance.MainCam.PossibleValues.ToList();
		string currentChoice = BaseSettings<VideoSettings>.Instance.MainCam.Value;
		System.Action choiceAction = () => {
			// The identity dictionary makes a choice not in PossibleValues throw
			// KeyNotFoundException, and duplicate device names make building the dictionary throw.
			BaseSettings<VideoSettings>.Instance.MainCam.Value=BaseSettings<VideoSettings>.Instance.MainCam.PossibleValues.ToDictionary(x=>x,x=>x)[captureDeviceChoicer.GetCurrentValue()];
			this.Change ("by LoadCaptureDeviceChoicer in VideoSettingsPanel");
		};
		// Unlike the source snapshot above, this re-reads PossibleValues each time it is called.
		System.Func<string[]> asyncValueSource = () => { 
			Debug.Log ( "Value source is working");
			return BaseSettings<VideoSettings>.Instance.MainCam.PossibleValues.ToArray() ;
		};

		this.AddDropChoicer (targetPanel, 150, 225, source.ToArray(), currentChoice, choiceAction,
			ref captureDeviceChoicer,true, asyncValueSource);
	}
	private void LoadTwoCamsChecker (UIPanel targetPanel = null)
	{
		System.Action changeEvent = () => {

		};
		// Unlike the other loaders, this one has no null check, and its listener is empty.
		this.AddCheck (targetPanel, 0, 115, false, changeEvent, ref twoCamsChecker);
	}
}
