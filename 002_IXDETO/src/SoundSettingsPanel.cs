/*
 * Builds the audio settings controls from named child panels and links them to the shared
 * AudioSettings instance. LoadSettings finds each control's panel by GameObject name, fills a
 * regime drop list and four level sliders from the settings' Min, Max and Value, and ends with
 * UnChange. Each slider listener writes the slider's currentValue back into its setting and calls
 * Change. Apply and Cancel act on the settings first, then rebuild the controls so they show the
 * resulting values.
 */
using UnityEngine;
using System.Linq;

public class SoundSettingsPanel : ParentSettingsPanel
{

	public DropChoicer audioRegimeChoicer;//0
	public CustomSlider commonLevelSlider;//height:170---1
	public CustomSlider musicLevelSlider;//height:115---2
	public CustomSlider effectLevelSlider;//height:65---3
	public CustomSlider voiceLevelSlider;//height:10---4

	public override void LoadSettings ()
	{
		// Includes inactive panels. Two child panels with the same GameObject name make
		// ToDictionary throw.
		System.Collections.Generic.Dictionary<string, UIPanel> targetPanels = this.gameObject.GetComponentsInChildren<UIPanel> (true).ToDictionary (x => x.gameObject.name, x => x);
		// A missing panel passes null. Only the regime loader returns early on null; the slider
		// loaders hand it on to AddSlider.
		LoadAudioRegimeChoicer (targetPanels.Keys.Contains ("0_RegimePanel") ? targetPanels ["0_RegimePanel"] : null);
		LoadCommonLevelSlider (targetPanels.Keys.Contains ("1_CommonLevelPanel") ? targetPanels ["1_CommonLevelPanel"] : null);
		LoadMusicLevelSlider (targetPanels.Keys.Contains ("2_MusicLevelPanel") ? targetPanels ["2_MusicLevelPanel"] : null);
		LoadEffectLeverSlider (targetPanels.Keys.Contains ("3_EffectLevelPanel") ? targetPanels ["3_EffectLevelPanel"] : null);
		LoadVoiceLevelSlider (targetPanels.Keys.Contains ("4_VoiceLevelPanel") ? targetPanels ["4_VoiceLevelPanel"] : null);
		this.UnChange ();
	}

	public override ApplyType Apply ()
	{
		// The result of applying the settings is returned as is, after the controls are rebuilt
		// from them.
		var result =BaseSettings<AudioSettings>.Instance.Apply ();
		this.LoadSettings ();
		return result;
	}

	public override void Cancel ()
	{
		BaseSettings<AudioSettings>.Instance.Reset ();
		this.LoadSettings ();
	}

	private void LoadAudioRegimeChoicer (UIPanel targetPanel = null)
	{
		if (targetPanel==null)
			return;

		string[] itemNames = new string[]{"" };
		string currentChoice = "";
		System.Action choiceAction = () => {

		};
		// Passed by ref, so AddDropChoicer can replace the audioRegimeChoicer field.
		this.AddDropChoicer (targetPanel, 150, 225, itemNames, currentChoice, choiceAction,ref audioRegimeChoicer);
	}
	private void LoadCommonLevelSlider (UIPanel targetPanel = null)
	{
		System.Action changeEvent = () => {
			// Reads the field when the listener runs, so it sees whatever slider AddSlider left in
			// commonLevelSlider through the ref argument.
			BaseSettings<AudioSettings>.Instance.CommomLevel.Value=commonLevelSlider.currentValue;
			this.Change ("by LoadCommonLevelSlider in SoundSettingsPanel");
		};
		// The 170 matches the height noted beside commonLevelSlider; the music, effect and voice
		// sliders below use 115, 65 and 10 the same way.
		this.AddSlider(targetPanel,150,170,BaseSettings<AudioSettings>.Instance.CommomLevel.Min,BaseSettings<AudioSettings>.Instance.CommomLevel.Max,BaseSettings<AudioSettings>.Instance.CommomLevel.Value,changeEvent,ref commonLevelSlider);
	}
	private void LoadMusicLevelSlider (UIPanel targetPanel = null)
	{

		System.Action changeEvent = () => {
			// Like the other slider listeners, this fires on every recalculation of the slider,
			// including those caused by SetValue or knob drags.
			BaseSettings<AudioSettings>.Instance.MusicLevel.Value=musicLevelSlider.currentValue;
			this.Change ("by LoadMusicLevelSlider in SoundSettingsPanel");
		};
		this.AddSlider(targetPanel,150,115,BaseSettings<AudioSettings>.Instance.MusicLevel.Min,BaseSettings<AudioSettings>.Instance.MusicLevel.Max,BaseSettings<AudioSettings>.Instance.MusicLevel.Value,changeEvent,ref musicLevelSlider);
	}
	private void LoadEffectLeverSlider (UIPanel targetPanel = null)
	{
		System.Action changeEvent = () => {
			BaseSettings<AudioSettings>.Instance.EffectLevel.Value=effectLevelSlider.currentValue;
			this.Change ("by LoadEffectLeverSlider in SoundSettingsPanel");
		};
		this.AddSlider(targetPanel,150,65,BaseSettings<AudioSettings>.Instance.EffectLevel.Min,BaseSettings<AudioSettings>.Instance.EffectLevel.Max,BaseSettings<AudioSettings>.Instance.EffectLevel.Value,changeEvent,ref effectLevelSlider);

	}
	private void LoadVoiceLevelSlider (UIPanel targetPanel = null)
	{
		System.Action changeEvent = () => {
			BaseSettings<AudioSettings>.Instance.VoiceLevel.Value=voiceLevelSlider.currentValue;
			this.Change ("by LoadVoiceLevelSlider in SoundSettingsPanel");
		};
		this.AddSlider(targetPanel,150,10,BaseSettings<AudioSettings>.Instance.VoiceLevel.Min,BaseSettings<AudioSettings>.Instance.VoiceLevel.Max, BaseSettings<AudioSettings>.Instance.VoiceLevel.Value,changeEvent,ref voiceLevelSlider);

	}
}
