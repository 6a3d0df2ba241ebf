/*
 * Switches a table cell between an editing state, with step buttons and background shown and the
 * text left-aligned, and a display state that hides them and centres the text. Each frame
 * CustomUpdate applies any pending change of `state`, then chooses the next state from NGUI's
 * selected object. Subclasses react through the OnSetInputState and OnSetLabelState hooks, which
 * run after the visuals are switched.
 */
using UnityEngine;

public class TableInputParentAddingState : TableComponentParent
{
    public enum State
    {
        Input,
        Label

    }

    public UIInput input;
    public UIImageButton upButton;
    public UIImageButton downButton;

    UILabel inputLabel;
    UISprite inputBack;

    /// <summary>
    /// `state` may be set from anywhere; oldState records the state already applied, so a change
    /// takes effect at the start of the next CustomUpdate.
    /// </summary>
    public State state = State.Input;
    State oldState = State.Input;

    bool currentInputState = false;

    /// <summary>
    /// Counts the seconds during which nothing is selected, and is cleared on every other branch.
    /// </summary>
    float waitingTimeBeforeClose = 0f;

    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        if (oldState != state)
        {
            oldState = state;
            StateChange();
        }

        // Step clicks go through TableInput, so this component works only when the object is a
        // TableInput.
        TableInput me = (TableInput)this;

        if (UICamera.selectedObject == input.gameObject)
        {
            if (state != State.Input)
                state = State.Input;

            waitingTimeBeforeClose = 0f;
        }
        else if (UICamera.selectedObject == upButton.gameObject)
        {
            me.UpButtonClick();
            UICamera.selectedObject = input.gameObject;

            waitingTimeBeforeClose = 0f;
        }
        else if (UICamera.selectedObject == downButton.gameObject)
        {
            me.DownButtonClick();
            UICamera.selectedObject = input.gameObject;

            waitingTimeBeforeClose = 0f;
        }
        else if (UICamera.selectedObject == null)
        {
            waitingTimeBeforeClose += Time.deltaTime;

            // With nothing selected, the cell closes only after more than 0.2 seconds and a left
            // mouse release.
            if (waitingTimeBeforeClose > 0.2f && Input.GetMouseButtonUp(0))
            {
                if (state != State.Label)
                    state = State.Label;
                waitingTimeBeforeClose = 0f;
            }
        }
        else
        {
            // Selecting any other object closes the cell at once.
            if (state != State.Label)
                state = State.Label;
            waitingTimeBeforeClose = 0f;
        }
    }

    protected override void CustomStart()
    {
        base.CustomStart();

        inputLabel = input.GetComponentInChildren<UILabel>();
        inputBack = input.GetComponentInChildren<UISprite>();

        currentInputState = input.isSelected;

        inputLabel.pivot = UIWidget.Pivot.Center;
        // oldState is still Input, so the first CustomUpdate applies SetLabelState and hides the
        // buttons.
        state = State.Label;
    }
    void StateChange()
    {
        if (state == State.Input)
        {
            SetInputState();

        }
        else if (state == State.Label)
        {
            SetLabelState();

        }
    }

    void SetInputState()
    {
        upButton.gameObject.SetActive(true);
        downButton.gameObject.SetActive(true);
        inputBack.gameObject.SetActive(true);
        inputLabel.pivot = UIWidget.Pivot.Left;

        OnSetInputState();
    }

    void SetLabelState()
    {
        upButton.gameObject.SetActive(false);
        downButton.gameObject.SetActive(false);
        inputBack.gameObject.SetActive(false);
        inputLabel.pivot = UIWidget.Pivot.Center;
        // An empty field is shown as "0" before the subclass hook runs.
        if (string.IsNullOrEmpty(input.value))
            input.value = "0";

        OnSetLabelState();
    }

    protected virtual void OnSetInputState()
    {

    }

    protected virtual void OnSetLabelState()
    {

    }


}
