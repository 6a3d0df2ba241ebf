/*
 * Drives the shared info message GUI from a PlayMaker state. OnEnter applies each chosen option
 * through GUIManager.Instance.InfoMessage. OnUpdate keeps content and icon in step with the
 * current values every frame while the action stays active. SetIcon is shared by both paths and
 * maps the Icons value to an icon name, while ButtonSetting configures the message button and its
 * click event on entry.
 */
using System.Collections.Generic;

using HutongGames.PlayMaker;

[ActionCategory("NEW GUI")]
public class InfoMessageActions : ParentActions 
{
    public enum Icons
    {
        Error,
        Warning,
        Info
    }

    [Tooltip("Параметр видимости информационного сообщения")]
    public FsmBool visible;

    [Tooltip("Контент информационного сообщения")]
    public FsmString content;

    [Tooltip("Иконка информационного сообщения")]
    public Icons icon;

    public FsmFloat lifeTime;
    public FsmBool buttonVisible;
    public FsmString buttonText;
    public FsmEvent buttonClickEvent;

    private string[] options;
    private Dictionary<string, OptionInfo> optionsInfo;


    public InfoMessageActions()
    {
        // GetChoicedIndexes returns positions in this array, and each name must match a key in
        // optionsInfo and a literal in OnEnter and OnUpdate.
        options = new string[] { "Visible", "Content", "Icon", "LifeTime", "Button" };
        optionsInfo = new Dictionary<string, OptionInfo>()
        {
            {"Visible", new OptionInfo("Visible", new[] {"visible"})},
            {"Content", new OptionInfo("Content", new [] {"content"}, true)},
            {"Icon", new OptionInfo("Icon", new [] {"icon"}, true)},
            {"LifeTime", new OptionInfo("LifeTime", new [] {"lifeTime"})},
            {"Button", new OptionInfo("Button", new [] {"buttonVisible", "buttonText", "buttonClickEvent"})},
        };
    }

    public override void OnEnter()
    {
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            if (option == "Visible")
            {
                GUIManager.Instance.InfoMessage.SetVisible(visible.Value);
            }

            if (option == "Content")
            {
                GUIManager.Instance.InfoMessage.SetText(content.Value);
            }

            if (option == "Icon")
            {
                SetIcon();
            }

            if (option == "LifeTime")
            {
                GUIManager.Instance.InfoMessage.SetLifeTime(lifeTime.Value);
            }

            if (option == "Button")
            {
                ButtonSetting();
            }
        }

        // Finishing here stops OnUpdate, so with everyFrame false the content and icon are applied
        // only once.
        if (!everyFrame.Value)
        {
            Finish();
        }
    }

    public override void OnUpdate()
    {
        foreach (int index in GetChoicedIndexes())
        {
            var option = options[index];
            
            if (option == "Content")
            {
                GUIManager.Instance.InfoMessage.SetText(content.Value);
            }

            if (option == "Icon")
            {
                SetIcon();
            }

        }
    }

    private void ButtonSetting()
    {
        // Visibility is always applied when Button is chosen, whatever the other two fields hold.
        GUIManager.Instance.InfoMessage.SetButtonVisible(buttonVisible.Value);
        // A null or empty text leaves the button label as it was rather than blanking it.
        if (!string.IsNullOrEmpty(buttonText.Value))
        {
            GUIManager.Instance.InfoMessage.SetButtonText(buttonText.Value);
        }

        // Without an event, this code does not call SetClickOnButtonAction, so any click action
        // set earlier is left as it was.
        if (buttonClickEvent != null)
        {
            System.Action setEvent = () =>
            {
                Fsm.Event(buttonClickEvent);
            };

            GUIManager.Instance.InfoMessage.SetClickOnButtonAction(setEvent);
        }
    }

    private void SetIcon()
    {
        // Each enum value maps to one icon name; the checks are independent but exactly one
        // matches, e.g. Warning reaches only the third call.
        if (icon == Icons.Info)
        {
            GUIManager.Instance.InfoMessage.SetIcon("info_message_info_icon");
        }

        if (icon == Icons.Error)
        {
            GUIManager.Instance.InfoMessage.SetIcon("info_message_error_icon");
        }

        if (icon == Icons.Warning)
        {
            GUIManager.Instance.InfoMessage.SetIcon("info_message_warning_icon");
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
}
