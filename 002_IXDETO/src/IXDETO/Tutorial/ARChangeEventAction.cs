/*
 * While its PlayMaker state is active, waits for CamManager to report an AR system change. It then
 * sends OnChangeToAR or OnChangeToNormal, chosen by CamManager.ARActive, after a 2-second delay.
 */
using HutongGames.PlayMaker;

namespace IXDETO.Tutorial
{
    public class ARChangeEventAction : FsmStateAction
    {
        public FsmEvent OnChangeToAR;

        public FsmEvent OnChangeToNormal;

        public override void OnEnter()
        {
            base.OnEnter();
            CamManager.OnARSystemChange += OnARSystemChange;
        }

        public override void OnExit()
        {
            CamManager.OnARSystemChange -= OnARSystemChange;
            base.OnExit();
        }

        private void OnARSystemChange()
        {
            // Unsubscribes at once, so one change produces only one delayed event.
            CamManager.OnARSystemChange -= OnARSystemChange;
            Fsm.DelayedEvent(CamManager.ARActive ? OnChangeToAR : OnChangeToNormal, 2f);
        }
    }
}
