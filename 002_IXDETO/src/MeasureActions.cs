/*
 * Drives the three buttons that GUIManager exposes as MeasureButton, UpButton and StartButton from
 * a PlayMaker state. On entry, the option indexes parsed from SEQUENCE choose which buttons to
 * touch. Each button's entry in SUB_OPTIONS_MASKS then chooses which sub-options run: show or
 * hide, enable, set text, add or replace click handlers, or WaitClick, which shows the button and
 * sends an FSM event when it is clicked. OnEnter applies everything and finishes at once, so the
 * changes last while the state is active. OnExit walks the same selections and undoes the
 * sub-options that have exit handling, using the private saved fields to carry WaitClick state
 * across.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

/// <summary>
/// Listed under the NEW GUI category; the public Fsm fields are the values the chosen sub-options
/// read at the moment they run.
/// </summary>
[ActionCategory("NEW GUI")]
public class MeasureActions : ParentActions
{
    [Tooltip("Параметр видимости кнопки ИЗМЕРИТЬ")]
    public FsmBool measureButtonVisible;

    [Tooltip("Параметр видимости кнопки СТАРТ")]
    public FsmBool startButtonVisible;

    [Tooltip("Параметр видимости кнопки ОБНОВИТЬ")]
    public FsmBool updateButtonVisible;

    [Tooltip("Event, вызываемый при клике на кнопку ИЗМЕРИТЬ")]
    public FsmEvent measureButtonEvent;

    [Tooltip("Флаг, показывающий что event, вызываемый при клике на кнопку ИЗМЕРИТЬ, будет действовать только на протяжении экшена")]
    public FsmBool measureButtonClearEventOnExit;

    [Tooltip("Event, вызываемый при клике на кнопку СТАРТ")]
    public FsmEvent startButtonEvent;

    [Tooltip("Флаг, показывающий что event, вызываемый при клике на кнопку СТАРТ, будет действовать только на протяжении экшена")]
    public FsmBool startButtonClearEventOnExit;

    [Tooltip("Event, вызываемый при клике на кнопку ОБНОВИТЬ")]
    public FsmEvent updateButtonEvent;

    [Tooltip("Флаг, показывающий что event, вызываемый при клике на кнопку ОБНОВИТЬ, будет действовать только на протяжении экшена")]
    public FsmBool updateButtonClearEventOnExit;

    [Tooltip("Параметр доступности кнопки ИЗМЕРИТЬ")]
    public FsmBool measureButtonEnable;

    [Tooltip("Влиять на доступность кнопки ИЗМЕРИТЬ только в течении экшена")]
    public FsmBool measureButtonEnableCancelOnExit;

    [Tooltip("Параметр доступности кнопки СТАРТ")]
    public FsmBool startButtonEnable;

    [Tooltip("Влиять на доступность кнопки СТАРТ только в течении экшена")]
    public FsmBool startButtonEnableCancelOnExit;

    [Tooltip("Параметр доступности кнопки ОБНОВИТЬ")]
    public FsmBool updateButtonEnable;

    [Tooltip("Влиять на доступность кнопки ОБНОВИТЬ только в течении экшена")]
    public FsmBool updateButtonEnableCancelOnExit;

    [Tooltip("Текст, задаваемый кнопке ИЗМЕРИТЬ")]
    public FsmString measureButtonText;

    /// <summary>
    /// Each holds the exact delegate that WaitClick added to a button's Click, so the exit handler
    /// can remove that same instance with -=; a newly created lambda would not match it and would
    /// leave the handler subscribed.
    /// </summary>
    private Action measureWaitClickAction;
    private Action updateWaitClickAction;
    private Action startWaitClickAction;
    /// <summary>
    /// Button visibility, and for Measure also its text, captured just before WaitClick forces the
    /// button visible; the matching exit handler puts these values back.
    /// </summary>
    private Boolean measureWaitClickSavedVisible;
    private Boolean updateWaitClickSavedVisible;
    private Boolean startWaitClickSavedVisible;
    private String measureWaitClickSavedText;

    /// <summary>
    /// Positions here are the option indexes that GetChoicedIndexes yields: 0 is Measure, 1 is
    /// Update, 2 is Start.
    /// </summary>
    private readonly String[] options;
    /// <summary>
    /// Per option, the sub-options at the positions that decoded sub-option indexes point to, each
    /// with the names of this class's fields it reads; an empty name means it reads none. The base
    /// class sizes each mask from these arrays, so Measure decodes 6 bits, Update 5 and Start 6.
    /// </summary>
    private readonly Dictionary<String, OptionInfo> optionsInfo;

    public MeasureActions()
    {
        // Starts as an empty string so the field holds a string even before any WaitClick has
        // saved one.
        measureWaitClickSavedText = String.Empty;
        options = new String[] { "Measure", "Update", "Start" };
        optionsInfo = new Dictionary<string, OptionInfo>
        {
            {"Measure", new OptionInfo ("Measure", new SubOptionsInfo[]
                {
                    new SubOptionsInfo ("Visible", new String[] { "measureButtonVisible" }),
                    new SubOptionsInfo ("AddEvent", new String[] { "measureButtonEvent", "measureButtonClearEventOnExit" }),
                    new SubOptionsInfo ("ClearEvent", new String[] { String.Empty }), 
                    new SubOptionsInfo ("Enable", new String[] { "measureButtonEnable", "measureButtonEnableCancelOnExit" }),
                    new SubOptionsInfo ("SetText", new String[] { "measureButtonText" }),

                    new SubOptionsInfo ("WaitClick", new String[] { "measureButtonEvent", "measureButtonText" }),
                })
            },
            {"Update", new OptionInfo ("Update", new SubOptionsInfo[]
                {
                    new SubOptionsInfo ("Visible", new String[] { "updateButtonVisible" }),
                    new SubOptionsInfo ("AddEvent", new String[] { "updateButtonEvent", "updateButtonClearEventOnExit" }),
                    new SubOptionsInfo ("ClearEvent", new String[] { String.Empty }), 
                    new SubOptionsInfo ("Enable", new String[] { "updateButtonEnable", "updateButtonEnableCancelOnExit" }),

                    new SubOptionsInfo ("WaitClick", new String[] { "updateButtonEvent" }),
                })
            },
            {"Start", new OptionInfo ("Start", new SubOptionsInfo[]
                {
                    new SubOptionsInfo ("Visible", new String[] { "startButtonVisible" }),
                    new SubOptionsInfo ("AddEvent", new String[] { "startButtonEvent", "startButtonClearEventOnExit" }),
                    new SubOptionsInfo ("ClearEvent", new String[] { String.Empty }), 
                    new SubOptionsInfo ("Enable", new String[] { "startButtonEnable", "startButtonEnableCancelOnExit" }),

                    new SubOptionsInfo ("SetText", new String[] { String.Empty }),
                    new SubOptionsInfo ("WaitClick", new String[] { "startButtonEvent" }),
                })
            }
        };
    }

    /// <summary>
    /// Runs each option chosen in SEQUENCE in parsed order, then finishes the action. If the parsed
    /// sequence repeats an index, that button is handled twice, and AddEvent then subscribes two
    /// handlers.
    /// </summary>
    public override void OnEnter()
    {
        foreach (Int32 i in GetChoicedIndexes())
        {
            String opt = options[i];
            if (opt == "Measure")
            {
                HandleMeasureButtonActions(i, optionsInfo["Measure"]);
            }
            if (opt == "Update")
            {
                HandleUpdateButtonActions(i, optionsInfo["Update"]);
            }
            if (opt == "Start")
            {
                HandleStartButtonActions(i, optionsInfo["Start"]);
            }
        }
        // Finishing undoes nothing; the button changes persist until OnExit runs when the state is
        // left.
        Finish();
    }

    /// <summary>
    /// Mirrors OnEnter over the same SEQUENCE and masks, so only selected sub-options are undone;
    /// if SEQUENCE or a mask changes while the state is active, a different set is processed here.
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        foreach (Int32 i in GetChoicedIndexes())
        {
            String opt = options[i];
            if (opt == "Measure")
            {
                HandleMeasureOnExit(i, optionsInfo["Measure"]);
            }
            if (opt == "Update")
            {
                HandleUpdateButtonOnExit(i, optionsInfo["Update"]);
            }
            if (opt == "Start")
            {
                HandleStartButtonOnExit(i, optionsInfo["Start"]);
            }
        }
    }

    /// <summary>
    /// Applies the selected Measure sub-options in the order GetChoicedSubOptions returns them, so
    /// a later one can override an earlier one; for example, ClearEvent run after AddEvent leaves
    /// no handler.
    /// </summary>
    private void HandleMeasureButtonActions(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Visible")
            {
                GUIManager.Instance.MeasureButton.SetVisible(measureButtonVisible.Value);
            }
            if (subInfo.subOption == "AddEvent")
            {
                // Adds a new handler on every entry; the lambda reads measureButtonEvent when
                // clicked, not when added. Repeated entries stack handlers unless something clears
                // them.
                GUIManager.Instance.MeasureButton.Click += () => Fsm.Event(measureButtonEvent);
            }
            if (subInfo.subOption == "ClearEvent")
            {
                // Assignment replaces every handler on Click, including ones added by other
                // actions or by WaitClick, with a no-op.
                GUIManager.Instance.MeasureButton.Click = () => { };
            }
            if (subInfo.subOption == "Enable")
            {
                GUIManager.Instance.MeasureButton.SetEnable(measureButtonEnable.Value);
            }
            if (subInfo.subOption == "SetText")
            {
                GUIManager.Instance.MeasureButton.SetText(measureButtonText.Value);
            }
            if (subInfo.subOption == "WaitClick")
            {
                // Visibility and text are saved before being changed so HandleMeasureOnExit can
                // restore them.
                measureWaitClickSavedVisible = GUIManager.Instance.MeasureButton.IsVisible();
                measureWaitClickSavedText = GUIManager.Instance.MeasureButton.GetText();

                GUIManager.Instance.MeasureButton.SetVisible(true);
                // The text is replaced only when measureButtonText is set and non-empty; otherwise
                // the button keeps its current text.
                if (!measureButtonText.IsNone && !String.IsNullOrEmpty(measureButtonText.Value))
                {
                    GUIManager.Instance.MeasureButton.SetText(measureButtonText.Value);
                }

                // Stored in a field so exactly this delegate can be unsubscribed on exit.
                measureWaitClickAction = () => Fsm.Event(measureButtonEvent);
                GUIManager.Instance.MeasureButton.Click += measureWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Undoes Measure sub-options on state exit; Visible, ClearEvent and SetText have no exit
    /// handling, so their effect remains.
    /// </summary>
    private void HandleMeasureOnExit(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            // With the cancel flag, the button is set to the opposite of the configured value
            // rather than to its earlier state: Enable true during the state leaves it disabled
            // after exit, and Enable false leaves it enabled.
            if (subInfo.subOption == "Enable" && measureButtonEnableCancelOnExit.Value)
            {
                GUIManager.Instance.MeasureButton.SetEnable(!measureButtonEnable.Value);
            }

            // With the clear flag, all Click handlers are dropped, not only the one AddEvent
            // added.
            if (subInfo.subOption == "AddEvent" && measureButtonClearEventOnExit.Value)
            {
                GUIManager.Instance.MeasureButton.Click = () => { };
            }

            // Restores the visibility and text saved on entry and removes only the WaitClick
            // delegate.
            if (subInfo.subOption == "WaitClick")
            {
                GUIManager.Instance.MeasureButton.SetVisible(measureWaitClickSavedVisible);
                GUIManager.Instance.MeasureButton.SetText(measureWaitClickSavedText);
                GUIManager.Instance.MeasureButton.Click -= measureWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Same scheme as HandleMeasureButtonActions, applied to StartButton; WaitClick here saves and
    /// forces only visibility, not text.
    /// </summary>
    private void HandleStartButtonActions(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Visible")
            {
                GUIManager.Instance.StartButton.SetVisible(startButtonVisible.Value);
            }
            if (subInfo.subOption == "AddEvent")
            {
                GUIManager.Instance.StartButton.Click += () => Fsm.Event(startButtonEvent);
            }
            if (subInfo.subOption == "ClearEvent")
            {
                GUIManager.Instance.StartButton.Click = () => { };
            }
            if (subInfo.subOption == "Enable")
            {
                GUIManager.Instance.StartButton.SetEnable(startButtonEnable.Value);
            }
            if (subInfo.subOption == "WaitClick")
            {
                startWaitClickSavedVisible = GUIManager.Instance.StartButton.IsVisible();
                GUIManager.Instance.StartButton.SetVisible(true);

                startWaitClickAction = () => Fsm.Event(startButtonEvent);
                GUIManager.Instance.StartButton.Click += startWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Exit counterpart for StartButton, with the same enable inversion and full handler clearing
    /// as the Measure exit path.
    /// </summary>
    private void HandleStartButtonOnExit(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Enable" && startButtonEnableCancelOnExit.Value)
            {
                GUIManager.Instance.StartButton.SetEnable(!startButtonEnable.Value);
            }

            if (subInfo.subOption == "AddEvent" && startButtonClearEventOnExit.Value)
            {
                GUIManager.Instance.StartButton.Click = () => { };
            }

            if (subInfo.subOption == "WaitClick")
            {
                GUIManager.Instance.StartButton.SetVisible(startWaitClickSavedVisible);
                GUIManager.Instance.StartButton.Click -= startWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Update sub-options act on GUIManager's UpButton; WaitClick saves and forces only its
    /// visibility.
    /// </summary>
    private void HandleUpdateButtonActions(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Visible")
            {
                GUIManager.Instance.UpButton.SetVisible(updateButtonVisible.Value);
            }
            if (subInfo.subOption == "AddEvent")
            {
                GUIManager.Instance.UpButton.Click += () => Fsm.Event(updateButtonEvent);
            }
            if (subInfo.subOption == "ClearEvent")
            {
                GUIManager.Instance.UpButton.Click = () => { };
            }
            if (subInfo.subOption == "Enable")
            {
                GUIManager.Instance.UpButton.SetEnable(updateButtonEnable.Value);
            }
            if (subInfo.subOption == "WaitClick")
            {
                updateWaitClickSavedVisible = GUIManager.Instance.UpButton.IsVisible();
                GUIManager.Instance.UpButton.SetVisible(true);

                updateWaitClickAction = () => Fsm.Event(updateButtonEvent);
                GUIManager.Instance.UpButton.Click += updateWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Exit counterpart for UpButton; restores the saved visibility and removes the stored
    /// WaitClick delegate.
    /// </summary>
    private void HandleUpdateButtonOnExit(Int32 optionIndex, OptionInfo optionInfo)
    {
        Int32[] indexes = GetChoicedSubOptions(optionIndex);
        foreach (Int32 i in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[i];
            if (subInfo.subOption == "Enable" && updateButtonEnableCancelOnExit.Value)
            {
                GUIManager.Instance.UpButton.SetEnable(!updateButtonEnable.Value);
            }

            if (subInfo.subOption == "AddEvent" && updateButtonClearEventOnExit.Value)
            {
                GUIManager.Instance.UpButton.Click = () => { };
            }

            if (subInfo.subOption == "WaitClick")
            {
                GUIManager.Instance.UpButton.SetVisible(updateWaitClickSavedVisible);
                GUIManager.Instance.UpButton.Click -= updateWaitClickAction;
            }
        }
    }

    /// <summary>
    /// Overriding both table accessors makes the base helpers decode masks against this class's
    /// lists instead of the base class's own.
    /// </summary>
    public override String[] OPTIONS()
    {
        return options;
    }

    public override Dictionary<String, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
