/*
 * Controls the shared main menu from a PlayMaker state: the Visible option writes the visible
 * value to GUIManager.Instance.MainMenu.Visibility, and the action always finishes at the end of
 * OnEnter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[Serializable]
[ActionCategory("NEW GUI")]
public class MainMenuActions : ParentActions
{
    [Tooltip("Параметр видимости главного меню")]
    public FsmBool visible;

    [Tooltip("Xml, из которой загрузим главное меню")]
    public TextAsset xml;

    private string[] options;
    private Dictionary<string, OptionInfo> optionsInfo;


    public MainMenuActions()
    {
        // Order matters because GetChoicedIndexes yields positions in this array, and each name
        // has a matching key in optionsInfo.
        options = new string[] { "Visible", "Load" };
        optionsInfo = new Dictionary<string, OptionInfo>()
        {
            {"Visible", new OptionInfo("Visible", new[] {"visible"})},
            {"Load", new OptionInfo("Load", new [] {"xml"})},
        };
    }

    public override Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }

    public override string[] OPTIONS()
    {
        return options;
    }

    public override void OnEnter()
    {
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            if (option == "Visible")
            {
                SetVisible();
            }
            if (option == "Load")
            {
                Load();
            }
        }
        // Finish is called regardless of everyFrame, so nothing here repeats per frame.
        Finish();
    }

    private void SetVisible()
    {
        GUIManager.Instance.MainMenu.Visibility = visible.Value;
    }

    private void Load()
    {
        
    }
}
