/*
 * On state entry, switches back to normal mode through ModeSwitcherTool and finishes at once.
 */
using HutongGames.PlayMaker;

namespace IXDETO.Tutorial
{
    public class ARResetToNormal : FsmStateAction
    {
        public override void OnEnter()
        {
            base.OnEnter();
            ModeSwitcherTool.ResetToNormal();
            base.Finish();
        }
    }
}
