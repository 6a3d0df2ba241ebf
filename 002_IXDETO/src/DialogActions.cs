/*
 * Configures the shared dialog from a PlayMaker state. OnEnter collects the chosen options into a
 * fresh Dialog.Param and hands it to GUIManager.Instance.Dialog.SetParams in one call. The close
 * event is wired directly on the dialog. Button choices are expanded through their sub-options
 * into Dialog.Button entries whose clicks send FSM events. OnUpdate re-sends only content and hint
 * each frame, and OnExit can undo visibility and, with forOneState, restore the settings saved on
 * entry.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using System;
using Object = UnityEngine.Object;


[System.Serializable]
[ActionCategory("NEW GUI")]
public class DialogActions : ParentActions
{
    [Tooltip("Параметр видимости диалога")]
    public FsmBool visible;
    [Tooltip("Влиять на видимость диалога только в течении экшена")]
    public FsmBool visibleCancelOnExit;
    [Tooltip("Основное сообщение диалога")]
    public FsmString content;
    [Tooltip("Подсказка диалога")]
    public FsmString hint;
    [Tooltip("Время жизни диалога")]
    public FsmFloat lifeTime;

    [Tooltip("Активация/Деактивация кнопки закрыть")]
    public FsmBool enableCloseButton;
    
    [Tooltip("Текст на первой кнопке")]
    public FsmString firstButtonText;
    [Tooltip("Евент на первой кнопке")]
    public FsmEvent firstButtonEvent;

    [Tooltip("Текст на второй кнопке")]
    public FsmString secondButtonText;
    [Tooltip("Евент на второй кнопке")]
    public FsmEvent secondButtonEvent;

    [Tooltip("Текст на третьей кнопке")]
    public FsmString thirdButtonText;
    [Tooltip("Евент на третьей кнопке")]
    public FsmEvent thirdButtonEvent;

    [Tooltip("Скрываем диалог при выходе из экшена")]
    public FsmBool hideOnExit;

    [Tooltip("Очищаем евент закрытия диалога")]
    public FsmBool clear;

    [Tooltip("Евент вызывается при закрытии диалога")]
    public FsmEvent closeEvent;

    [Tooltip("Если стоит true - Finish не вызовется в OnEnter")]
    public FsmBool notCallFinishInEnd;

    [Tooltip("Если стоит true - Изменения настроек сработают на одну стадию")]
    public FsmBool forOneState;

    private string[] options;
    private System.Collections.Generic.Dictionary<string, OptionInfo> optionsInfo;


    public DialogActions()
    {
        // Indexes from GetChoicedIndexes point into this array, so its order is tied to saved
        // action data. Every name is also a key in optionsInfo and a literal in OnEnter, OnUpdate
        // and OnExit.
        options = new string[] { "Visible", "Content", "Hint", "LifeTime", "Enable Close Button", "Close Event", "Button Setting" };
        optionsInfo = new System.Collections.Generic.Dictionary<string, OptionInfo>()
        {
            {"Visible", new OptionInfo("Visible", new[] {"visible", "visibleCancelOnExit" }) },
            {"Content", new OptionInfo("Content", new[] { "content" }, true) },
            {"Hint", new OptionInfo("Hint", new[]{"hint"}, true) },
            {"LifeTime", new OptionInfo("LifeTime", new[] {"lifeTime" }) },
            {"Enable Close Button", new OptionInfo("Enable Close Button", new[] {"enableCloseButton"}) },
            {"Button Setting", new OptionInfo("Button Setting", new SubOptionsInfo[]{
                new SubOptionsInfo("FirstButton", new [] {"firstButtonText", "firstButtonEvent"}),
                new SubOptionsInfo("SecondButton", new [] {"secondButtonText", "secondButtonEvent" }),
                new SubOptionsInfo("ThirdButton", new [] {"thirdButtonText", "thirdButtonEvent" })})},
                 {"Close Event", new OptionInfo("Close Event", new[] {"clear", "closeEvent"}) }
        };
    }

    public override void OnEnter()
    {
        // Only fields belonging to chosen options are assigned; the rest keep the Param defaults.
        Dialog.Param param = new Dialog.Param();
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            if (option == "Visible")
            {
                param.visible = visible.Value;
            }

            if (option == "LifeTime")
            {
                param.lifeTime = lifeTime.Value;
            }

            if (option == "Content")
            {
                param.content = content.Value;
            }

            if (option == "Hint")
            {
                param.hint = hint.Value;
            }

            if (option == "Enable Close Button")
            {
                param.closeButtonVisible = enableCloseButton.Value;
            }

            if (option == "Close Event")
            {
                // Applied straight to the dialog rather than through param, so it takes effect
                // before SetParams runs.
                CloseEvent();
            }

            if (option == "Button Setting")
            {
                SettingsButtonHandle(ref param, index, optionsInfo["Button Setting"]);
            }
        }
        // Saving happens before SetParams so the snapshot holds the dialog as it was before this
        // state changed it; OnExit loads it back.
        if (forOneState.Value)
        {
            GUIManager.Instance.Dialog.SaveSettings();
        }
        GUIManager.Instance.Dialog.SetParams(param, false);
        // With notCallFinishInEnd true the action is never finished here, so it stays active and
        // OnUpdate keeps running even when everyFrame is false.
        if (!notCallFinishInEnd.Value)
        {
            if (!everyFrame.Value) Finish();
        }
    }

    public override void OnUpdate()
    {
        // A new Param each frame carries only content and hint, so each update re-sends the
        // current FSM string values.
        Dialog.Param param = new Dialog.Param();
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            
            if (option == "Content")
            {
                param.content = content.Value;
            }

            if (option == "Hint")
            {
                param.hint = hint.Value;
            }
        }

        GUIManager.Instance.Dialog.SetParams(param, false);
    }

    public override void OnExit()
    {
        base.OnExit();
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            if (option == "Visible")
            {
                // The dialog is set to the opposite of the entry value: visible true on entry
                // means hidden on exit.
                if (visibleCancelOnExit.Value)
                {
                    GUIManager.Instance.Dialog.SetVisible(!visible.Value);
                }
            }
        }
        if (forOneState.Value)
        {
            GUIManager.Instance.Dialog.LoadSettings();
        }

    }

    /// <summary>
    /// ref makes the buttons assignment reach the caller's param even if Dialog.Param is a value
    /// type.
    /// </summary>
    private void SettingsButtonHandle(ref Dialog.Param param, int optionIndex, OptionInfo optionInfo)
    {
        // Buttons are appended in the order GetChoicedSubOptions yields indexes, and that order
        // becomes the dialog's button order.
        var buttons = new List<Dialog.Button>();
        // These indexes refer to optionInfo.subInfos, not to options.
        var indexes = GetChoicedSubOptions(optionIndex);
        foreach (int index in indexes)
        {
            var subOption = optionInfo.subInfos[index];
            if (subOption.subOption == "FirstButton")
            {
                buttons.Add(ConcreteButtonHandle(firstButtonText.Value, firstButtonEvent));
            }

            if (subOption.subOption == "SecondButton")
            {
                buttons.Add(ConcreteButtonHandle(secondButtonText.Value, secondButtonEvent));
            }

            if (subOption.subOption == "ThirdButton")
            {
                buttons.Add(ConcreteButtonHandle(thirdButtonText.Value, thirdButtonEvent));
            }
        }
        // An empty selection leaves param.buttons untouched instead of assigning an empty list.
        if (buttons.Count > 0)
        {
            param.buttons = buttons;
        }
    }

    private Dialog.Button ConcreteButtonHandle(string _name, FsmEvent evt)
    {
        UnityEngine.Debug.Log("Concrete Button Handle");
        // The click closure captures evt, so each button sends its own event into this FSM when
        // pressed.
        return new Dialog.Button()
        {
            click = () =>
            {
                Fsm.Event(evt);
            },
            name = _name
        };
    }

    private void CloseEvent()
    {
        // clear replaces the delegate with an empty one, dropping every handler added earlier,
        // including those from previous entries. Without clear, each entry appends one more
        // handler, so after two entries a single close sends closeEvent twice.
        if (clear.Value)
        {
            GUIManager.Instance.Dialog.CloseDialogEvent = () => { };
        }
        if (closeEvent != null)
        {
            GUIManager.Instance.Dialog.CloseDialogEvent += () =>
            {
                Fsm.Event(closeEvent);
            };
        }
    }
    public override string[] OPTIONS()
    {
        return options;
    }

    public override System.Collections.Generic.Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
