/*
 * PlayMaker action that shows an info message with up to three buttons. Each button sends its FSM
 * event to this state machine and can also close the message. OnEnter allocates fresh button
 * slots, fills the first ones according to UseButton, shows the message and stores its GameObject
 * in SaveInstance. StopInstance later uses that stored object to stop the message, either on a
 * button click or on state exit.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace IXDETO.ThreeGenUI.Actions
{
	[ActionCategory("3GenUIActions")]
    public class InfoMessageShow : FsmStateAction
	{
        [Serializable]
        public class ButtonInfo
        {           
            [SerializeField]
            public string Text;
            [SerializeField]
            public FsmEvent Event;
            [SerializeField]
            public bool CloseMessageAfterClick;
        }

        public enum ButtonUsing
        {
            None,
            One,
            Two,
            Three
        }

        public FsmString InfoMessage;
		public ButtonUsing UseButton;
		public FsmBool FinishAfterShow = true;
		public ButtonInfo[] Buttons;
        public FsmBool CloseAfterExit = false;
		public FsmFloat LifeTime;
        public InfoMessageBehaviour.IconType IconType;

        private string[] buttonTexts;
        private Action[] buttonActions;

        // SaveInstance output variable.
        public FsmGameObject SaveInstance;

        public override void OnEnter()
		{
            InitAction();

            SetupMessage();

            // When FinishAfterShow is false the action stays active until the state exits, where
            // CloseAfterExit can still close the message.
            if (FinishAfterShow.Value) Finish();
		}

        public override void OnExit()
        {
            base.OnExit();

            if (CloseAfterExit.Value) StopInstance();
        }

        private void InitAction()
        {
            // Recreated on every entry so texts and actions from an earlier entry do not carry
            // over; slots beyond UseButton stay null.
            buttonTexts = new string[3];
            buttonActions = new Action[3];
        }

        private void SetupMessage()
        {
            SetupButtons();

            SaveInstance.Value = InfoMessageTool.ShowInfoMessageWithButtons(
                InfoMessage.Value,
                buttonTexts[0],
                buttonTexts[1],
                buttonTexts[2],
                buttonActions[0],
                buttonActions[1],
                buttonActions[2],
                LifeTime.Value,
                IconType
            ).gameObject;
        }

        private void SetupButtons()
        {
            // Buttons must hold at least as many entries as UseButton asks for; e.g. Two reads
            // Buttons[0] and Buttons[1] and leaves slot 2 with null text and a null action.
            switch (UseButton)
            {
                case ButtonUsing.None:
                    return;
                case ButtonUsing.One:
                    SetupButton(0);
                    return;
                case ButtonUsing.Two:
                    SetupButton(0);
                    SetupButton(1);
                    return;
                case ButtonUsing.Three:
                    SetupButton(0);
                    SetupButton(1);
                    SetupButton(2);
                    return;
            }
        }

        private void SetupButton(int buttonId)
        {
            buttonActions[buttonId] = CreateButtonAction(buttonId);
            buttonTexts[buttonId] = Buttons[buttonId].Text;
        }

        private Action CreateButtonAction(int buttonId)
        {
            return ThreeGenUIPlayMakerTools.CreateActionWithEvent(Fsm, Buttons[buttonId].Event, Buttons[buttonId].CloseMessageAfterClick ? CreateCloseMessageAction() : null);
        }

        private Action CreateCloseMessageAction()
        {
            return () => StopInstance();
        }

        private void StopInstance()
        {
            // Skips only when SaveInstance is not bound to a variable.
            if (!SaveInstance.IsNone)
            {
                SaveInstance.Value.GetComponent<InfoMessageBehaviour>().StopNow();
            }
        }
    }
}
