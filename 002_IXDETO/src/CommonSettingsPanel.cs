/*
 * Builds the general interface section of the settings UI on top of
 * BaseSettings<InterfaceSettings>. LoadSettings indexes child UIPanels by GameObject name and
 * calls one loader for each known panel. Each loader places a checkbox or drop-down at fixed
 * coordinates and attaches a callback that copies the widget's value into the matching setting and
 * calls Change. Apply commits the settings and Cancel resets them, and both then rebuild every
 * widget. A language change and Cancel also call GUIManager.UpdateLocale, so the visible text
 * follows the current language.
 */
using System;
using System.Linq;

using System.Collections.Generic;

public class CommonSettingsPanel : ParentSettingsPanel {
	
	public DropChoicer themeChoicer;
	public DropChoicer languageChoicer;
	public CheckButton calculateScoreCheck;

	public CheckButton showAssistCheck;
	public CheckButton showAnimationOfMarkerAppearanceCheck;
	public CheckButton showEffectOfMarkerAppearanceCheck;
	public CheckButton showDemoControlsCheck;


	Dictionary<string, UIPanel> allPanels;
	
	public override void LoadSettings()
	{
				// The true argument includes inactive panels. Duplicate GameObject names among
				// child panels make ToDictionary throw.
				allPanels=gameObject.GetComponentsInChildren<UIPanel>(true).ToDictionary(x=>x.gameObject.name, x=>x);		

				// A panel absent from the map passes null, and that loader then creates nothing
				// for its setting.
				LoadThemeChoicer(allPanels.Keys.Contains("0_ThemesPanel")?allPanels["0_ThemesPanel"]:null);
				LoadLanguageChoicer(allPanels.Keys.Contains("1_LanguagePanel")?allPanels["1_LanguagePanel"]:null);
				LoadAssistCheck(allPanels.Keys.Contains("4_ShowAssistantPanel")?allPanels["4_ShowAssistantPanel"]:null);
				LoadCalculateScoreCheck(allPanels.Keys.Contains("3_CalculateScoresPanel")?allPanels["3_CalculateScoresPanel"]:null);
				LoadShowMarkerAppearanceAnimationCheck(allPanels.Keys.Contains("5_ShowAnimationOnMarkerAppearancePanel")?allPanels["5_ShowAnimationOnMarkerAppearancePanel"]:null);
				LoadShowMarkerAppearanceEffectCheck(allPanels.Keys.Contains("6_ShowEffectOnMarkerAppearancePanel")?allPanels["6_ShowEffectOnMarkerAppearancePanel"]:null);
				LoadShowDemoControlsCheck(allPanels.Keys.Contains("7_ShowDemoControlsPanel")?allPanels["7_ShowDemoControlsPanel"]:null);
				
				// Clears the change state after the rebuild, so a freshly loaded panel reports no
				// pending changes.
				UnChange();
	}


	void LoadAssistCheck(UIPanel targetPanel = null)
	{
		
		
		if (targetPanel == null) return;
		
		
		Action showAssistCheckAction =
			() =>
				{
					BaseSettings<InterfaceSettings>.Instance.ShowAssistant.Value = showAssistCheck.Value;
					Change();
					
				};
		
		
		// The assistant checkbox and the score checkbox are always created disabled.
		this.AddCheck(targetPanel, x: 0, y: 65, initValue: BaseSettings<InterfaceSettings>.Instance.ShowAssistant.Value, onChangeEvent: showAssistCheckAction, targetCheck: ref showAssistCheck, enable : false);		
	}

	void LoadCalculateScoreCheck(UIPanel targetPanel = null)

	{
		
		
		if (targetPanel == null) return;
		
		
		Action calculateScoreCheckAction =
			() =>

			{
				BaseSettings<InterfaceSettings>.Instance.CalculateScore.Value = calculateScoreCheck.Value;
				Change();

			};
		
		
		this.AddCheck(targetPanel, x: 0, y: 115, initValue: BaseSettings<InterfaceSettings>.Instance.CalculateScore.Value, onChangeEvent: calculateScoreCheckAction, targetCheck: ref calculateScoreCheck, enable : false);		

	}
	
	void LoadThemeChoicer(UIPanel targetPanel = null)
	{

			    if (targetPanel == null) return;
		// The choices are the localized names of every ThemeType value in enum order. The callback
		// turns the selected text back into an enum through ParseFromLocalizedString.
		var values = ((InterfaceSettings.ThemeType[])System.Enum.GetValues(typeof(InterfaceSettings.ThemeType))).Select(x=>EnumLocalizator.LocalizedName(x));
		var currentValue=EnumLocalizator.LocalizedName(BaseSettings<InterfaceSettings>.Instance.Theme.Value);
			Action themeChoicerAction =
						() =>
						{
			BaseSettings<InterfaceSettings>.Instance.Theme.Value = EnumLocalizator.ParseFromLocalizedString(themeChoicer.GetCurrentValue());
			Change();
						};
		this.AddDropChoicer(targetPanel, x: 150, y: 225, values: values.ToArray(), 
			    initValue: currentValue, 
			    onChangeEvent: themeChoicerAction, targetChoicer: ref themeChoicer, enable : true
			    );
	}



	void LoadLanguageChoicer(UIPanel targetPanel = null)
	{
		
		if (targetPanel == null) return;
		// Unlike the enum-based choicers, languages are shown as the raw strings from
		// Language.PossibleValues, so the callback stores the selection without parsing.
		var values = BaseSettings<InterfaceSettings>.Instance.Language.PossibleValues.ToArray();
		var currentValue=BaseSettings<InterfaceSettings>.Instance.Language.Value;
		Action choicerAction =
			() =>
				{
						BaseSettings<InterfaceSettings>.Instance.Language.Value = languageChoicer.GetCurrentValue();
					// Refreshes the locale right after storing the language, so the UI switches
					// before Apply is pressed.
					GUIManager.Instance.UpdateLocale();
					Change();
				};
		this.AddDropChoicer(targetPanel, x: 150, y: 170, values: values, 
			    initValue: currentValue, 
			    onChangeEvent: choicerAction, targetChoicer: ref languageChoicer, enable : true
			    );
	}
	

	void LoadShowMarkerAppearanceAnimationCheck(UIPanel targetPanel = null)
	{
		
		
		if (targetPanel == null) return;
		
		
		Action showAnimationOfMarkerAppearanceCheckAction =
			() =>
				{
					BaseSettings<InterfaceSettings>.Instance.ShowAnimationOnMarkerAppearance.Value = showAnimationOfMarkerAppearanceCheck.Value;
					// Toggling the animation checkbox always clears the effect setting. It then
					// re-creates the effect checkbox, enabled only if animation is now on. For
					// example, turning animation off gives an unticked, disabled effect checkbox.
					BaseSettings<InterfaceSettings>.Instance.ShowEffectOnMarkerAppearance.Value = false;
										LoadShowMarkerAppearanceEffectCheck(allPanels.Keys.Contains("6_ShowEffectOnMarkerAppearancePanel")?allPanels["6_ShowEffectOnMarkerAppearancePanel"]:null, BaseSettings<InterfaceSettings>.Instance.ShowAnimationOnMarkerAppearance.Value);

					Change();
			
				};

		
		// On load, the effect checkbox keeps its default enable of true whatever the animation
		// setting is. Only a later animation toggle links the two.
		this.AddCheck(targetPanel, x: 0, y: 10, initValue: BaseSettings<InterfaceSettings>.Instance.ShowAnimationOnMarkerAppearance.Value, onChangeEvent: showAnimationOfMarkerAppearanceCheckAction, 
				      targetCheck: ref showAnimationOfMarkerAppearanceCheck);		
	}

	/// <summary>
	/// The enable flag lets the animation callback grey this checkbox out. LoadSettings calls it
	/// without the flag, so it is enabled there.
	/// </summary>
	void LoadShowMarkerAppearanceEffectCheck(UIPanel targetPanel = null, bool enable = true)
	{
		
		
		if (targetPanel == null) return;
		
		
		Action showEffectOfMarkerAppearanceCheckAction =
			() =>
				{
					BaseSettings<InterfaceSettings>.Instance.ShowEffectOnMarkerAppearance.Value = showEffectOfMarkerAppearanceCheck.Value;
					Change();
					
				};
		
		
		this.AddCheck(targetPanel, x: 0, y: -45, initValue: BaseSettings<InterfaceSettings>.Instance.ShowEffectOnMarkerAppearance.Value, onChangeEvent: showEffectOfMarkerAppearanceCheckAction, 
				      targetCheck: ref showEffectOfMarkerAppearanceCheck, enable: enable);		
	}


	void LoadShowDemoControlsCheck(UIPanel targetPanel = null, bool enable = true)
	{
		
		
		if (targetPanel == null) return;
		
		
		Action showDemoControlsCheckAction =
			() =>
				{
					BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value = showDemoControlsCheck.Value;
					Change();
					
				};
		
		
		this.AddCheck(targetPanel, x: 0, y: -100, initValue: BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value, onChangeEvent: showDemoControlsCheckAction, 
				      targetCheck: ref showDemoControlsCheck, enable: enable);		
	}



	/// <summary>
	/// Reloading after Apply makes the widgets show the values the settings object holds after
	/// committing.
	/// </summary>
	public override ApplyType Apply() {

		
		var applyResult = BaseSettings<InterfaceSettings>.Instance.Apply();
		
		LoadSettings();
		
		return applyResult;
	}
	
	public override  void Cancel()
	{
		// Reset runs before UpdateLocale, so the locale is refreshed from the restored language.
		BaseSettings<InterfaceSettings>.Instance.Reset();
		GUIManager.Instance.UpdateLocale();
		
		LoadSettings();
	}
	
}
