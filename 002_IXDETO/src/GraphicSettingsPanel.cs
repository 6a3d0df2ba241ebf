/*
 * Builds the graphics tab of the settings screen: it finds named child panels, places a drop list,
 * check button or slider in each, seeds them from the GraphicSettings singleton, and writes every
 * user edit straight back into that singleton while marking the panel changed. The control helpers
 * and the changed flag come from ParentSettingsPanel, and SettingsPanel decides when LoadSettings,
 * Apply and Cancel run. Apply and Cancel both end by reloading, so afterwards the controls show
 * the values the singleton then holds and the flag is cleared.
 */
using System;
using System.Linq;
using UnityEngine;

public class GraphicSettingsPanel : ParentSettingsPanel
{
    public DropChoicer resolutionChoicer;
    public DropChoicer graphQualityChoicer;
    public DropChoicer smoothChoicer;
    public CheckButton fullscreenCheck;
    public CheckButton verticalSyncCheck;
    public CustomSlider gammaSlider;

    #region ParentSetingPanel
    public override void LoadSettings()
    {
        // Child panels are looked up by GameObject name, so those names must be unique among the
        // children, because ToDictionary throws on a duplicate key. The true argument includes
        // inactive children. A name that is not found gives null, and the choicer and check
        // loaders then skip that row.
        var allPanels = gameObject.GetComponentsInChildren<UIPanel>(true).ToDictionary(x => x.gameObject.name, x => x);
        LoadResolutionChoicer(allPanels.Keys.Contains("0_ResolutionPanel") ? allPanels["0_ResolutionPanel"] : null);
        LoadGraphQualityChoicer(allPanels.Keys.Contains("1_QualityPanel") ? allPanels["1_QualityPanel"] : null);
        LoadSmoothChoicer(allPanels.Keys.Contains("2_SmoothingPanel") ? allPanels["2_SmoothingPanel"] : null);
        LoadFullscreenCheck(allPanels.Keys.Contains("4_FullScreenPanel") ? allPanels["4_FullScreenPanel"] : null);
        LoadVerticalSyncCheck(allPanels.Keys.Contains("5_VerticalSynchPanel") ? allPanels["5_VerticalSynchPanel"] : null);
        LoadGammaSlider(allPanels.Keys.Contains("3_GammaPanel") ? allPanels["3_GammaPanel"] : null);
        // The flag is cleared last, so a freshly loaded panel counts as unchanged, including after
        // Apply or Cancel reloads it.
        UnChange();
    }

    private void LoadResolutionChoicer(UIPanel targetPanel = null)
    {

        if (targetPanel == null)
            return;

        // The choices and the current value go through the same ResolutionToString format. This
        // lets the current resolution be matched among the choices, and lets the picked string be
        // parsed back by StringToResolution in the handler.
        string[] values = BaseSettings<GraphicSettings>.Instance.CurrentResolution.PossibleValues.Select(x => OtherUtils.ResolutionToString(x, true)).ToArray();

        string initValue = OtherUtils.ResolutionToString(BaseSettings<GraphicSettings>.Instance.CurrentResolution.Value, true);

        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.CurrentResolution.Value = OtherUtils.StringToResolution(resolutionChoicer.GetCurrentValue());
                    Change("by LoadResolutionChoicer in GraphicSettingsPanel");
                };

        // The control is placed at local (150, 225) inside its row panel; the later rows step down
        // in y (170, 115, 65) to stack beneath it.
        AddDropChoicer(targetPanel, 150, 225, values, initValue, preAction, ref resolutionChoicer, true);
    }

    private void LoadGraphQualityChoicer(UIPanel targetPanel = null)
    {

        if (targetPanel == null)
            return;

        // The list holds every member of the enum as a localized name, in declaration order. The
        // handler maps the picked name back to a member with ParseFromLocalizedString.
        string[] values = ((GraphicSettings.GraphicsQuality[])Enum.GetValues(typeof(GraphicSettings.GraphicsQuality))).Select(x => EnumLocalizator.LocalizedName(x)).ToArray();

        string initValue = EnumLocalizator.LocalizedName(BaseSettings<GraphicSettings>.Instance.GraphicsQualityLevel.Value);

        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.GraphicsQualityLevel.Value = EnumLocalizator.ParseFromLocalizedString(GraphicSettings.GraphicsQuality.High, graphQualityChoicer.GetCurrentValue());
                    Change("by LoadGraphQualityChoicer in GraphicSettingsPanel");
                };

        AddDropChoicer(targetPanel, 150, 170, values, initValue, preAction, ref graphQualityChoicer, true);
    }

    private void LoadSmoothChoicer(UIPanel targetPanel = null)
    {

        if (targetPanel == null)
            return;

        string[] values = ((GraphicSettings.Smooth[])Enum.GetValues(typeof(GraphicSettings.Smooth))).Select(x => EnumLocalizator.LocalizedName(x)).ToArray();

        string initValue = EnumLocalizator.LocalizedName(BaseSettings<GraphicSettings>.Instance.SmoothType.Value);


        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.SmoothType.Value = EnumLocalizator.ParseFromLocalizedString(GraphicSettings.Smooth.Off, smoothChoicer.GetCurrentValue());
                    Change("by LoadSmoothChoicer in GraphicSettingsPanel");
                };

        AddDropChoicer(targetPanel, 150, 115, values, initValue, preAction, ref smoothChoicer, true);
    }

    private void LoadFullscreenCheck(UIPanel targetPanel = null)
    {
        if (targetPanel == null)
            return;

        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.FullScreen.Value = fullscreenCheck.Value;
                    Change("by LoadFullscreenCheck in GraphicSettingsPanel");
                };

        // The fullscreen check keeps the default enable value, so it is the only check in this
        // panel that stays clickable.
        AddCheck(targetPanel, 0, 10, BaseSettings<GraphicSettings>.Instance.FullScreen.Value, preAction, ref fullscreenCheck);
    }

    private void LoadVerticalSyncCheck(UIPanel targetPanel = null)
    {
        if (targetPanel == null)
            return;

        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.VerticalSync.Value = verticalSyncCheck.Value;
                    Change("by LoadVerticalSyncCheck in GraphicSettingsPanel");
                };

        // Passing false dims the row to half alpha and switches off the control's collider, so it
        // shows the stored value but cannot be edited. The gamma slider below is set up the same
        // way.
        AddCheck(targetPanel, 0, -45, BaseSettings<GraphicSettings>.Instance.VerticalSync.Value, preAction, ref verticalSyncCheck, false);
    }

    private void LoadGammaSlider(UIPanel targetPanel = null)
    {
        Action preAction = () =>
                {
                    BaseSettings<GraphicSettings>.Instance.GammaValue.Value = gammaSlider.currentValue;
                    Change("by LoadGammaSlider in GraphicSettingsPanel");
                };

        AddSlider(targetPanel, 150, 65, BaseSettings<GraphicSettings>.Instance.GammaValue.Min, BaseSettings<GraphicSettings>.Instance.GammaValue.Max, BaseSettings<GraphicSettings>.Instance.GammaValue.Value, preAction, ref gammaSlider, false);
    }

    public override ApplyType Apply()
    {
        // The staged values are committed here, and the resulting ApplyType is kept so
        // SettingsPanel can merge it with the results of other panels.
        var type = BaseSettings<GraphicSettings>.Instance.Apply();
        LoadSettings();
        return type;
    }

    public override void Cancel()
    {
        // Reset discards the values staged by the handlers, and the reload then rebuilds the
        // controls from the restored values.
        BaseSettings<GraphicSettings>.Instance.Reset();
        LoadSettings();
    }
    #endregion
}
