/*
 * Builds the stereo 3D tab. Like the graphics tab, it places a mode drop list, two sliders and a
 * check button into named child panels, stages each edit in the Stereo3DSettings singleton and
 * flags the panel as changed. It also compares the live Stereo3D instance every frame, so a mode
 * switched elsewhere shows up in the drop list without marking anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ModeSettingsPanel : ParentSettingsPanel
{
    public DropChoicer modeTypeChoicer;
    public CustomSlider widthSlider;
    public CustomSlider distanceSlider;
    public CheckButton inversionCheckButton;
    /// <summary>
    /// This is the last mode seen on the live Stereo3D instance; Update compares against it to
    /// notice mode switches made outside this panel.
    /// </summary>
    private Stereo3D.StereoMode currentMode;

    /// <summary>
    /// Unlike in the graphics panel, the lookup is kept as a field, because Update needs the name
    /// lookup that LoadSettings built.
    /// </summary>
    Dictionary<string, UIPanel> allPanels ;

    void OnEnable()
    {
        if (Stereo3D.Instance)
            currentMode = Stereo3D.Instance.stereoMode;
    }

    void Update()
    {
        if (Stereo3D.Instance && Stereo3D.Instance.stereoMode != currentMode)
        {
            // Only the mode row is rebuilt, and the existing choicer is reused. Change is not
            // called here, so a mode switch made elsewhere does not count as a user edit.
            LoadModeTypeChoicer(allPanels.Keys.Contains("0_StereoScopyTypePanel") ? allPanels["0_StereoScopyTypePanel"] : null);
            currentMode = Stereo3D.Instance.stereoMode;
        }
    }

    public override ApplyType Apply()
    {
        var type = BaseSettings<Stereo3DSettings>.Instance.Apply();
        LoadSettings();
        return type;
    }

    public override void Cancel()
    {
        BaseSettings<Stereo3DSettings>.Instance.Reset();
        LoadSettings();
    }

    public override void LoadSettings()
    {
        allPanels = gameObject.GetComponentsInChildren<UIPanel>(true).ToDictionary(x => x.gameObject.name, x => x);
        LoadModeTypeChoicer(allPanels.Keys.Contains("0_StereoScopyTypePanel") ? allPanels["0_StereoScopyTypePanel"] : null);
        LoadWidthSlider(allPanels.Keys.Contains("1_WidthPanel") ? allPanels["1_WidthPanel"] : null);
        LoadDistanceSlider(allPanels.Keys.Contains("2_DistancePanel") ? allPanels["2_DistancePanel"] : null);
        LoadInversionCheckButton(allPanels.Keys.Contains("3_InversionPanel") ? allPanels["3_InversionPanel"] : null);
        UnChange();
    }




    private void LoadModeTypeChoicer(UIPanel targetPanel = null)
    {
        if (targetPanel == null)
            return;

        string[] values = ((Stereo3D.StereoMode[])Enum.GetValues(typeof(Stereo3D.StereoMode))).Select(x => EnumLocalizator.LocalizedName(x)).ToArray();

        // Whenever Stereo3D.Instance tests true, the live mode is used instead of the stored
        // setting, so the list shows the mode actually in effect.
        string initValue = EnumLocalizator.LocalizedName(Stereo3D.Instance ? Stereo3D.Instance.stereoMode : BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value);


        Action preAction = () =>
                {
                    BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value = EnumLocalizator.ParseFromLocalizedString(Stereo3D.StereoMode.Off, modeTypeChoicer.GetCurrentValue());
                    // Logs both the picked localized name and the enum value it parsed to.
                    Debug.Log("modeTypeChoicerAction " + modeTypeChoicer.GetCurrentValue() + " " + BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value);
                    Change("by LoadModeTypeChoicer in ModeSettingsPanel");
                };

        AddDropChoicer(targetPanel, 150, 225, values, initValue, preAction, ref modeTypeChoicer);
    }

    private void LoadWidthSlider(UIPanel targetPanel = null)
    {
        Action preAction = () =>
                {
                    BaseSettings<Stereo3DSettings>.Instance.Interaxial.Value = widthSlider.currentValue;
                    Change("by LoadWidthSlider in ModeSettingsPanel");
                };

        // The slider bounds are taken from the setting's own Min and Max; the distance slider
        // below follows the same pattern with ZeroParallax.
        AddSlider(targetPanel, 150, 170, BaseSettings<Stereo3DSettings>.Instance.Interaxial.Min, BaseSettings<Stereo3DSettings>.Instance.Interaxial.Max, BaseSettings<Stereo3DSettings>.Instance.Interaxial.Value, preAction, ref widthSlider);
    }

    private void LoadDistanceSlider(UIPanel targetPanel = null)
    {
        Action preAction = () =>
                {
                    BaseSettings<Stereo3DSettings>.Instance.ZeroParallax.Value = distanceSlider.currentValue;
                    Change("by LoadDistanceSlider in ModeSettingsPanel");
                };

        AddSlider(targetPanel, 150, 115, BaseSettings<Stereo3DSettings>.Instance.ZeroParallax.Min, BaseSettings<Stereo3DSettings>.Instance.ZeroParallax.Max, BaseSettings<Stereo3DSettings>.Instance.ZeroParallax.Value, preAction, ref distanceSlider);
    }

    private void LoadInversionCheckButton(UIPanel targetPanel = null)
    {
        Action preAction = () =>
                {
                };

        // The check is shown unchecked, dimmed and with its collider off, whatever any stored
        // setting holds.
        AddCheck(targetPanel, 0, 65, false, preAction, ref inversionCheckButton, false);
    }
}
