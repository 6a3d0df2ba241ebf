/*
 * PlayMaker action that shows a floating message and finishes at once or, when FinishOnClose is
 * set, only after the message object is destroyed.
 */
using HutongGames.PlayMaker;
using UnityEngine.Events;
using IXDETO.ThreeGenUI.FloatingMessage;

namespace IXDETO.ThreeGenUI.Actions
{
    public class FloatingMessageShow : FsmStateAction
    {
        public FsmString Message;
        public FsmFloat LifeTime;
        public FsmBool FinishOnClose;

        public override void Reset()
        {
            base.Reset();

            Message = string.Empty;
            LifeTime = 1F;
            FinishOnClose = false;
        }

		public override void OnEnter()
		{
			base.OnEnter();

			var instance = FloatingMessageTool.ShowFloatingMessage(Message.Value, LifeTime.Value);

			if (FinishOnClose.Value)
			{
                instance.OnDestroyEvent.AddListener(OnMessageDestroy);
            }
			else
			{
                Finish();
			}
		}

        private void OnMessageDestroy()
        {
            // Reads FinishOnClose again at destroy time, so a value changed while the message was
            // showing decides whether the action finishes.
            if (FinishOnClose.Value)
            {
                Finish();
            }
        }
    }
}
