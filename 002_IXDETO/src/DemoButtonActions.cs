/*
 * A PlayMaker action that shows or hides the demo navigation buttons held by GUIManager, or
 * connects their previous, replay, next and close clicks to FSM events. The constructor declares
 * two options and the field names tied to them for the ParentActions base. OnEnter applies each
 * chosen option in order and then finishes.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;

[Serializable]
[ActionCategory("NEW GUI")]
public class DemoButtonActions : ParentActions
{
    public FsmBool forOneState;

    public FsmBool visible;
    
    public FsmEvent previousButtonEvent;
    public FsmEvent replayButtonEvent;
    public FsmEvent nextButtonEvent;
    public FsmEvent closeButtonEvent;

    /// <summary>
    /// These hold the most recently created click delegate for each button, and each AddEvents call
    /// overwrites them.
    /// </summary>
    private Action previousButtonAction;
    private Action replayButtonAction;
    private Action nextButtonAction;
    private Action closeButtonAction;

    //options
    private string[] options;
    private Dictionary<string, OptionInfo> optionsInfo;

    public DemoButtonActions()
    {
        this.options = new string[]
        {
            "Visible",
            "AddEvents"
        };


        Dictionary<string, OptionInfo> info = new Dictionary<string, OptionInfo>();

        // The names match this class's fields: visible for Visible, and the four FsmEvent fields
        // for AddEvents.
        info.Add("Visible", new OptionInfo("Visible", new string[] { "visible" }));
        info.Add("AddEvents", new OptionInfo("AddEvents", new string[]
        {
            "previousButtonEvent", 
            "replayButtonEvent", 
            "nextButtonEvent", 
            "closeButtonEvent"
        }));
        this.optionsInfo = info;
    }

    public override void OnEnter()
    {
        int[] indexes = GetChoicedIndexes();
        foreach (int index in indexes)
        {
            string option = options[index];
            if (option == "Visible")
            {
                // Copies the FsmBool value once, at the moment the state is entered.
                GUIManager.Instance.DemoButtons.Visible = visible.Value;
            }
            else if (option == "AddEvents")
            {
                AddEvents();
            }
        }

        Finish();
    }
    //------------------------

    private void AddEvents()
    {
        // A button is wired only when its event is assigned, so an unset event leaves that
        // button's handlers untouched.
        if (previousButtonEvent != null)
        {
            previousButtonAction = new Action(() =>
            {
                // The lambda raises the event on this action's Fsm at click time, not when it is
                // created.
                Fsm.Event(previousButtonEvent);
            });
            // Handlers are added with +=. Entering this action again attaches another delegate,
            // and a click then raises the event once per attached delegate.
            GUIManager.Instance.DemoButtons.PreviousButtonAction += previousButtonAction;
        }

        if (replayButtonEvent != null)
        {
            replayButtonAction = new Action(() =>
            {
                Fsm.Event(replayButtonEvent);
            });
            GUIManager.Instance.DemoButtons.ReplayButtonAction += replayButtonAction;
        }

        if (nextButtonEvent != null)
        {
            nextButtonAction = new Action(() =>
            {
                Fsm.Event(nextButtonEvent);
            });
            GUIManager.Instance.DemoButtons.NextButtonAction += nextButtonAction;
        }

        if (closeButtonEvent != null)
        {
            closeButtonAction = new Action(() =>
            {
                Fsm.Event(closeButtonEvent);
            });
            GUIManager.Instance.DemoButtons.CloseButtonAction += closeButtonAction;
        }
    }

    //------------------------
    public override string[] OPTIONS()
    {
        return options;
    }

    public override Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
