/*
 * PlayMaker action that applies one chosen change to the Playground singleton and finishes in the
 * same frame. The change enables components, activates the playground, resets it or swaps its
 * configurator.
 */
using HutongGames.PlayMaker;

[ActionCategory("PlaygroundActions")]
public class PlaygroundActions : FsmStateAction
{

    public enum Option
    {
        EnableComponents,
        ActivatePlayground,
        ResetPlayground,
        SwitchConfigurator
    }

    public Option CurrentOption;
    public FsmBool EnableSwitcher;
    public FsmBool EnableReostat;
    public FsmBool EnableResistor, ActivatePlayground;

    public FsmGameObject OldConfigurator, NewConfigurator;

    public override void OnEnter()
    {
        switch (this.CurrentOption)
        {
            case Option.EnableComponents:
                // The three flags are set together, so all three FsmBool fields need values for
                // this option.
                Playground.Instance.IsSwitcherEnable = EnableSwitcher.Value;
                Playground.Instance.IsReostatEnable = EnableReostat.Value;
                Playground.Instance.IsResistorEnable = EnableResistor.Value;
                Finish();
                break;
            case Option.ActivatePlayground:
                Playground.Instance.IsActived = ActivatePlayground.Value;
                Finish();
                break;
            case Option.ResetPlayground:
                Playground.Instance.FullReset();
                Finish();
                break;
            case Option.SwitchConfigurator:
                // Both configurator objects must be set. The new one needs a
                // PlaygroundConfigurator, because otherwise GetComponent returns null and null is
                // stored.
                this.OldConfigurator.Value.SetActive(false);
                this.NewConfigurator.Value.SetActive(true);
                Playground.Instance.Configurator = NewConfigurator.Value.GetComponent<PlaygroundConfigurator>();
                // ChangeConfigurator is called only after the new configurator is stored on the
                // playground.
                Playground.Instance.ChangeConfigurator();
                Finish();
                break;
        }
    }
}
