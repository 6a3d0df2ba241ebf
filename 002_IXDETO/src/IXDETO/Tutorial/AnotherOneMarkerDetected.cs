/*
 * Copies whether marker MarkerNum is detected into Storage, once on entry. It keeps updating every
 * frame when EveryFrame is set; otherwise the action finishes after the first read.
 */
using HutongGames.PlayMaker;

namespace IXDETO.Tutorial
{
    public class AnotherOneMarkerDetected : FsmStateAction
    {
        public FsmInt MarkerNum;

        public FsmBool Storage;

        public FsmBool EveryFrame;

        public override void OnEnter()
        {
            base.OnEnter();
            Apply();
            if (!EveryFrame.Value)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            Apply();
        }

        private void Apply()
        {
            Storage.Value = MarkerObjectsBehaviour.Event(MarkerNum.Value).Detected;
        }
    }
}
