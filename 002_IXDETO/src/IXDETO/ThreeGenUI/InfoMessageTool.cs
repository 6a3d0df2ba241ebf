/*
 * Offers two ways to build and show an info message through InfoMessage.Create. The first uses
 * just text and the info icon. The second takes a chosen icon and up to three buttons with ids 0,
 * 1 and 2. Both set LifeTime before Run, because Run reads it to schedule removal.
 */
namespace IXDETO.ThreeGenUI
{
    using System;
    using UnityEngine;

    public class InfoMessageTool

    {
        public static InfoMessageBehaviour ShowSimpleInfoMessage(string message, float lifetime = InfoMessage.DefaultLifeTime)
        {
            InfoMessageBehaviour imb = InfoMessage.Create();
            imb.LifeTime = lifetime;
            imb.SetMessage(message);
            imb.SetInfoIcon();
            imb.Run();
            return imb;
        }

        public static InfoMessageBehaviour ShowInfoMessageWithButtons(string message, string firstButtonText = null, string secondButtonText = null, string thirdButtonText = null, 
            System.Action firstButtonAction = null, System.Action secondButtonAction = null, System.Action thirdButtonAction = null,
            float lifetime = InfoMessage.DefaultLifeTime, InfoMessageBehaviour.IconType iconType = InfoMessageBehaviour.IconType.Warning)
        {
            InfoMessageBehaviour imb = InfoMessage.Create();
            imb.LifeTime = lifetime;
            imb.SetMessage(message);
            imb.SetIcon(iconType);
            SetButtonData(ref imb, 0, firstButtonText, firstButtonAction);
            SetButtonData(ref imb, 1, secondButtonText, secondButtonAction);
            SetButtonData(ref imb, 2, thirdButtonText, thirdButtonAction);            
            imb.Run();
            return imb;
        }

        private static void SetButtonData(ref InfoMessageBehaviour infoMessageBehaviour, int buttonIndex, string buttonText, System.Action buttonAction )
        {
            // A null or empty label leaves that button hidden even if an action is given. For
            // example, passing only secondButtonText shows just button 1.
            if (string.IsNullOrEmpty(buttonText))
            {
                return;
            }
            infoMessageBehaviour.SetButtonActive(buttonIndex, true);
            infoMessageBehaviour.SetButtonText(buttonIndex, buttonText);
            // A labeled button with no action still appears but does nothing on click.
            if (buttonAction != null)
            {
                infoMessageBehaviour.SetButtonAction(buttonIndex, buttonAction);
            }
    }
    }
}
