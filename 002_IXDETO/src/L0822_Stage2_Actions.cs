/*
 * PlayMaker action that turns one stage event of L0822_Stage2_Controller into an FSM event while
 * its state is active. OnEnter picks the controller event by CurrentOption and adds a handler that
 * sends the matching FsmEvent. OnExit removes that same handler. The controller moves to its next
 * stage only when the event has a subscriber, so this state must be running when the student
 * finishes the build.
 */
using HutongGames.PlayMaker;

[ActionCategory("L0822")]
public class L0822_Stage2_Actions : BasePlaygroundLabsActions
{
    public enum Option
    {
        FirstMake,
        SecondMake,
        ThirdMake
    }

    public L0822_Stage2_Controller Controller;

    public Option CurrentOption;

    public FsmEvent OnFirstMakeEvent;
    public FsmEvent OnSecondMakeEvent;
    public FsmEvent OnThirdMakeEvent;

    /// <summary>
    /// Kept in fields so OnExit can pass CheckAndRemoveDelegate the exact delegate added in
    /// OnEnter. Each OnEnter overwrites the stored one.
    /// </summary>
    System.Action onFirstMakeDelegate;
    System.Action onSecondMakeDelegate;
    System.Action onThirdMakeDelegate;

    public override void OnEnter()
    {
        switch (CurrentOption)
        {
            case Option.FirstMake:
                onFirstMakeDelegate = () =>
                {
                    SendEvent(OnFirstMakeEvent);
                };

                // Only the delegate for CurrentOption is added; the other two events are left
                // untouched.
                Controller.OnFirstMake += onFirstMakeDelegate;
                break;
            case Option.SecondMake:
                onSecondMakeDelegate = () =>
                {
                    SendEvent(OnSecondMakeEvent);
                };

                Controller.OnSecondMake += onSecondMakeDelegate;
                break;
            case Option.ThirdMake:
                onThirdMakeDelegate = () =>
                {
                    SendEvent(OnThirdMakeEvent);
                };

                Controller.OnThirdMake += onThirdMakeDelegate;
                break;
            default:
                break;
        }
    }

    public override void OnExit()
    {
        switch (CurrentOption)
        {
            case Option.FirstMake:
                CheckAndRemoveDelegate(ref Controller.OnFirstMake, onFirstMakeDelegate);
                break;
            case Option.SecondMake:
                CheckAndRemoveDelegate(ref Controller.OnSecondMake, onSecondMakeDelegate);
                break;
            case Option.ThirdMake:
                CheckAndRemoveDelegate(ref Controller.OnThirdMake, onThirdMakeDelegate);
                break;
            default:
                break;
        }
    }
}
