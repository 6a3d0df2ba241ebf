/*
 * PlayMaker action that sets up to three text-info panels (visibility, text, hint and icon each)
 * and can show or hide all three at once. The constructor builds the option names and, for each
 * one, the sub-options and the FSM fields they use. ParentActions reads these through OPTIONS and
 * OptionsInfos and hands the chosen entries back as indexes. OnEnter applies every chosen setting
 * once, and OnUpdate reapplies the per-frame ones.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;
using IXDETO.ThreeGenUI;
using IXDETO;

[ActionCategory("NEW GUI")]
public class TextInfosActions : ParentActions {
	[Tooltip("Параметр видимости заголовка")]
	public FsmBool firstVisible;
	[Tooltip("Текст, который зададим зоне")]
	public FsmString firstText;
	[Tooltip("Текст, который зададим подсказке")]
	public FsmString firstHint;
	[Tooltip("Текстура, которую можно задать в качестве иконки")]
	public FsmTexture firstTexture;

	[Tooltip("Параметр видимости заголовка")]
	public FsmBool secondVisible;
	[Tooltip("Текст, который зададим зоне")]
	public FsmString secondText;
	[Tooltip("Текст, который зададим подсказке")]
	public FsmString secondHint;
	[Tooltip("Текстура, которую можно задать в качестве иконки")]
	public FsmTexture secondTexture;
	
	[Tooltip("Параметр видимости заголовка")]
	public FsmBool thirdVisible;
	[Tooltip("Текст, который зададим зоне")]
	public FsmString thirdText;
	[Tooltip("Текст, который зададим подсказке")]
	public FsmString thirdHint;
	[Tooltip("Текстура, которую можно задать в качестве иконки")]
	public FsmTexture thirdTexture;

	/// <summary>
	/// OnEnter and OnUpdate turn each chosen index into a name through this array, so reordering it
	/// changes which option an index means.
	/// </summary>
	private string[] options;
	private Dictionary<string, OptionInfo> optionsInfo;

	public TextInfosActions() {
		options = new string[] {
			"FIRST",
			"SECOND",
			"THIRD",
			"ShowAll",
			"HideAll",
		};
		// Keys must match the names in options exactly, because the handlers look up FIRST, SECOND
		// and THIRD by string and a mismatch throws KeyNotFoundException. Each panel lists its
		// sub-options as Visible, Text, Hint, Icon, and the handlers index subInfos in that order.
		optionsInfo = new Dictionary<string, OptionInfo>() {
			{ "FIRST", new OptionInfo("FIRST", new SubOptionsInfo[]{
				new SubOptionsInfo("Visible", new string[]{"firstVisible"}),
				new SubOptionsInfo("Text", new string[]{"firstText"}),
				new SubOptionsInfo("Hint", new string[]{"firstHint"}),
				new SubOptionsInfo("Icon", new string[]{"firstTexture"}),
			}, true) },
			{ "SECOND", new OptionInfo("SECOND", new SubOptionsInfo[]{
				new SubOptionsInfo("Visible", new string[]{"secondVisible"}),
				new SubOptionsInfo("Text", new string[]{"secondText"}),
				new SubOptionsInfo("Hint", new string[]{"secondHint"}),
				new SubOptionsInfo("Icon", new string[]{"secondTexture"}),
			}, true) },
			{ "THIRD", new OptionInfo("THIRD", new SubOptionsInfo[]{
				new SubOptionsInfo("Visible", new string[]{"thirdVisible"}),
				new SubOptionsInfo("Text", new string[]{"thirdText"}),
				new SubOptionsInfo("Hint", new string[]{"thirdHint"}),
				new SubOptionsInfo("Icon", new string[]{"thirdTexture"}),
			}, true) },
			{ "ShowAll", new OptionInfo("ShowAll") },
			{ "HideAll", new OptionInfo("HideAll") },
		};
	}
	
	public override void OnEnter()
	{
		int[] choiceIndexes = GetChoicedIndexes();
		foreach (int index in choiceIndexes)
		{
			string option = options[index];
			// Each chosen index matches at most one name, so one pass applies every chosen option
			// in the order of choiceIndexes.
			if (option == "FIRST") { HandleFirstText(index, optionsInfo["FIRST"], false); }
			if (option == "SECOND") { HandleSecondText(index, optionsInfo["SECOND"], false); }
			if (option == "THIRD") { HandleThirdText(index, optionsInfo["THIRD"], false); }
			// If both ShowAll and HideAll are chosen, the later one in choiceIndexes wins; for
			// example, indexes [3, 4] leave every panel hidden.
			if (option == "ShowAll") { SetVisibleAll(true); }
            if (option == "HideAll") { SetVisibleAll(false); }
		}

		// When everyFrame is false, the action ends here and OnUpdate is not reached.
		if (!everyFrame.Value)
		{
			Finish();
		}
	}

	/// <summary>
	/// Only text and icon are refreshed per frame. The handlers skip Visible and Hint when isUpdate
	/// is true, and ShowAll and HideAll have no branch here, so those are set only on entry.
	/// </summary>
	public override void OnUpdate()
	{
		int[] choiceIndexes = GetChoicedIndexes();
		foreach (int index in choiceIndexes)
		{
			string option = options[index];
			if (option == "FIRST") { HandleFirstText(index, optionsInfo["FIRST"], true); }
			if (option == "SECOND") { HandleSecondText(index, optionsInfo["SECOND"], true); }
			if (option == "THIRD") { HandleThirdText(index, optionsInfo["THIRD"], true); }
		}
	}

	public override string[] OPTIONS()
	{
		return options;
	}
	
	public override Dictionary<string, OptionInfo> OptionsInfos()
	{
		return optionsInfo;
	}

	/// <summary>
	/// TextInfo addresses one panel at a time, so ReInit must precede each SetVisible or the call
	/// lands on whichever panel was selected last.
	/// </summary>
	private void SetVisibleAll(bool visible) {
		TextInfo.ReInit (TextInfo.NAME_FIRST);
		TextInfo.SetVisible (visible);
		TextInfo.ReInit (TextInfo.NAME_SECOND);
		TextInfo.SetVisible (visible);
		TextInfo.ReInit (TextInfo.NAME_THIRD);
		TextInfo.SetVisible (visible);
	}
	
	/// <summary>
	/// Applies the FIRST panel's chosen sub-options. GetChoicedSubOptions yields indexes into
	/// optionInfo.subInfos; for example, index 2 selects Hint, which sets firstHint on entry only.
	/// </summary>
	private void HandleFirstText(int optionIndex, OptionInfo optionInfo, bool isUpdate)
	{
		int[] choicedSubOptions = GetChoicedSubOptions(optionIndex);
		foreach (var index in choicedSubOptions)
		{
			var subInfo = optionInfo.subInfos[index];
			// Every branch calls ReInit first because another action may have switched TextInfo
			// to a different panel since the last call.
			if (subInfo.subOption == "Visible" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_FIRST); TextInfo.SetVisible(firstVisible.Value); }
			if (subInfo.subOption == "Text") { TextInfo.ReInit(TextInfo.NAME_FIRST); TextInfo.SetText(firstText.Value); }
			if (subInfo.subOption == "Hint" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_FIRST); TextInfo.SetHint(firstHint.Value); }
			if (subInfo.subOption == "Icon") { TextInfo.ReInit(TextInfo.NAME_FIRST); TextInfo.SetIcon(firstTexture.Value); }
		}
	}
	
	/// <summary>
	/// Same as HandleFirstText but for the SECOND panel and the second* fields.
	/// </summary>
	private void HandleSecondText(int optionIndex, OptionInfo optionInfo, bool isUpdate)
	{
		int[] choicedSubOptions = GetChoicedSubOptions(optionIndex);
		foreach (var index in choicedSubOptions)
		{
			var subInfo = optionInfo.subInfos[index];
			if (subInfo.subOption == "Visible" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_SECOND); TextInfo.SetVisible(secondVisible.Value); }
			if (subInfo.subOption == "Text") { TextInfo.ReInit(TextInfo.NAME_SECOND); TextInfo.SetText(secondText.Value); }
			if (subInfo.subOption == "Hint" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_SECOND); TextInfo.SetHint(secondHint.Value); }
			if (subInfo.subOption == "Icon") { TextInfo.ReInit(TextInfo.NAME_SECOND); TextInfo.SetIcon(secondTexture.Value); }
		}
	}
	
	/// <summary>
	/// Same pattern for the THIRD panel and the third* fields.
	/// </summary>
	private void HandleThirdText(int optionIndex, OptionInfo optionInfo, bool isUpdate)
	{
		int[] choicedSubOptions = GetChoicedSubOptions(optionIndex);
		foreach (var index in choicedSubOptions)
		{
			var subInfo = optionInfo.subInfos[index];
			if (subInfo.subOption == "Visible" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_THIRD); TextInfo.SetVisible(thirdVisible.Value); }
			if (subInfo.subOption == "Text") { TextInfo.ReInit(TextInfo.NAME_THIRD); TextInfo.SetText(thirdText.Value); }
			if (subInfo.subOption == "Hint" && !isUpdate) { TextInfo.ReInit(TextInfo.NAME_THIRD); TextInfo.SetHint(thirdHint.Value); }
			if (subInfo.subOption == "Icon") { TextInfo.ReInit(TextInfo.NAME_THIRD); TextInfo.SetIcon(thirdTexture.Value); }
		}
	}
}
