/*
 * Builds the augmented-reality section of the settings UI on top of the shared
 * BaseSettings<ARSettings> instance. LoadSettings maps child UIPanels by GameObject name and calls
 * one loader for each known panel name. Each loader creates a widget through AddCheck,
 * AddDropChoicer or AddSlider and wires a callback that writes the widget's value into the
 * settings and calls Change. Apply and Cancel commit or reset the settings and then rebuild every
 * widget from the resulting values. While enabled, the component also re-creates the AR checkbox
 * whenever CamManager raises OnARSystemChange.
 */
using System;
using System.Linq;

using System.Collections.Generic;

using UnityEngine;





public class AugmentedRealitySettings : ParentSettingsPanel {
	
	
	
	public CheckButton UseARCheckButton;
	public CheckButton UseLabTableCheckButton;


	public DropChoicer MarkerTypeChoicer;
	public DropChoicer RecognizeQualityChoicer;
	
	
	public CustomSlider MarkerScaleSlider;
	
	
	
	Dictionary<string, UIPanel> allPanels;
	
	

	public override ApplyType Apply() {



		var applyResult = BaseSettings<ARSettings>.Instance.Apply();

		LoadSettings();
		
		return applyResult;
	}

	public override  void Cancel()
	{
		BaseSettings<ARSettings>.Instance.Reset();
		
		LoadSettings();
	}

	public override void LoadSettings()
	{
		
		
		
				// The true argument includes inactive panels. ToDictionary throws if two child
				// panels share a GameObject name. A name missing from the map passes null, and the
				// checkbox and choicer loaders then return without creating anything.
				allPanels=gameObject.GetComponentsInChildren<UIPanel>(true).ToDictionary(x=>x.gameObject.name, x=>x);		

				LoadUseARChecker(allPanels.Keys.Contains("0_Enable_AR")?allPanels["0_Enable_AR"]:null);
				LoadUseLabTableCheckButton(allPanels.Keys.Contains("1_MarkerTypePanel")?allPanels["1_MarkerTypePanel"]:null);
				LoadRecognizeQualityChoicer(allPanels.Keys.Contains("2_DetectionQualityPanel")?allPanels["2_DetectionQualityPanel"]:null);

				LoadMarkerScaleSlider(allPanels.Keys.Contains("3_MarkerScalePanel")?allPanels["3_MarkerScalePanel"]:null);





			
		// Runs after the rebuild so that a freshly loaded panel starts with no pending changes.
		UnChange();
	}

	
	

	void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so only an enabled panel reacts to AR-system
		// changes.
		CamManager.OnARSystemChange += OnArSystemChange;
	}

	void OnArSystemChange ()
	{
			// Only the AR checkbox is rebuilt, and it takes its state from CamManager.ARActive
			// again.
			LoadUseARChecker(allPanels.Keys.Contains("0_Enable_AR")?allPanels["0_Enable_AR"]:null);
	}

	void OnDisable()
	{
		CamManager.OnARSystemChange -= OnArSystemChange;
	}





	void LoadUseARChecker(UIPanel targetPanel = null)
	{



		if (targetPanel == null) return;


		Action useARCheckerAction =
			() =>
			{
				// After storing UseAR, the callback re-creates the dependent controls so they read
				// the new value. For example, the lab-table checkbox is created enabled only while
				// UseAR is false.
				BaseSettings<ARSettings>.Instance.UseAR.Value = UseARCheckButton.Value;
				LoadRecognizeQualityChoicer(allPanels.Keys.Contains("2_DetectionQualityPanel")?allPanels["2_DetectionQualityPanel"]:null);
				LoadMarkerScaleSlider(allPanels.Keys.Contains("3_MarkerScalePanel")?allPanels["3_MarkerScalePanel"]:null);
				LoadUseLabTableCheckButton(allPanels.Keys.Contains("1_MarkerTypePanel")?allPanels["1_MarkerTypePanel"]:null);
				Change("by useARCheckerAction in AugmentedRealitySettings");
				
			};
		
		
		// The initial tick comes from the camera manager's live AR state, not from the stored
		// UseAR setting.
		this.AddCheck(targetPanel, x: 0, y: 225, initValue: CamManager.ARActive, onChangeEvent: useARCheckerAction, targetCheck: ref UseARCheckButton);

	}
	void LoadUseLabTableCheckButton(UIPanel targetPanel = null)
	{
		
		
		
		if (targetPanel == null) return;
		
		
		Action useLabTableCheckerAction =
			() =>
				{
					BaseSettings<ARSettings>.Instance.UseLabTable.Value = UseLabTableCheckButton.Value;
					Change("by useLabTableCheckerAction in AugmentedRealitySettings");
				};

		// The enable argument is the inverse of UseAR, so this checkbox is greyed out while AR is
		// on.
		this.AddCheck(targetPanel, x: 0, y: 170, initValue: BaseSettings<ARSettings>.Instance.UseLabTable.Value, onChangeEvent: useLabTableCheckerAction, targetCheck: ref UseLabTableCheckButton,enable : !BaseSettings<ARSettings>.Instance.UseAR.Value);
		
	}

	void LoadRecognizeQualityChoicer(UIPanel targetPanel = null)
	{
		
		if (targetPanel == null) return;

		// Offers every MarkerRecognizeQuality value by its localized name, in enum declaration
		// order.
		var values = ((ARSettings.MarkerRecognizeQuality[])System.Enum.GetValues(typeof(ARSettings.MarkerRecognizeQuality))).Select(x=>EnumLocalizator.LocalizedName(x));
		var currentValue=EnumLocalizator.LocalizedName(BaseSettings<ARSettings>.Instance.RecognizeQuality.Value);
		Action choicerAction =
			() =>
			{
				// Maps the displayed localized text back to an enum value through
				// ParseFromLocalizedString, which also receives High.
				BaseSettings<ARSettings>.Instance.RecognizeQuality.Value = EnumLocalizator.ParseFromLocalizedString(ARSettings.MarkerRecognizeQuality.High,RecognizeQualityChoicer.GetCurrentValue());
				Change("by recognizeQualityChoicerAction in AugmentedRealitySettings");
			};

		// The quality choicer is always created disabled.
		this.AddDropChoicer(targetPanel, x: 150, y: 115, values: values.ToArray(), 
			    initValue: currentValue, 
			    onChangeEvent: choicerAction, targetChoicer: ref RecognizeQualityChoicer, enable :false
			    );

	}

	void LoadMarkerScaleSlider(UIPanel targetPanel = null)
	{

		Action sliderAction =
			() =>
				{
					BaseSettings<ARSettings>.Instance.MarkerSizeScale.Value = MarkerScaleSlider.currentValue;	
					Change("by markerScaleSliderAction in AugmentedRealitySettings");
				};


		// The range and start position come from the MarkerSizeScale setting's Min, Max and Value.
		// The slider is always created disabled.
		this.AddSlider(targetPanel, x: 150, y : 70,
		    min: BaseSettings<ARSettings>.Instance.MarkerSizeScale.Min, 
		    max: BaseSettings<ARSettings>.Instance.MarkerSizeScale.Max,
		    currentValue: BaseSettings<ARSettings>.Instance.MarkerSizeScale.Value, onChangeEvent: sliderAction, customSlider: ref MarkerScaleSlider, enable : false
			    	);
	
	}


	
}
