/*
 * Keeps two tutorial flags in PlayerPrefs and shows a three-button prompt offering the tutorial.
 * The flags are stored as int 0 or 1 and read as false when never set. Each button closes the
 * prompt: the first also loads the tutorial scene, and the third also sets IsTutorialRejected.
 */
using System;
using IXDETO.ThreeGenUI;
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class TutorialTools
    {
        private const string IsTutorialShowedKey = "is_tutorial_showed";
        private const string IsTutorialRejectedKey = "is_tutorial_rejected";

        public static bool IsTutorialShowed
        {
            get { return Convert.ToBoolean(PlayerPrefs.GetInt(IsTutorialShowedKey, Convert.ToInt32(false))); }
            set { PlayerPrefs.SetInt(IsTutorialShowedKey, Convert.ToInt32(value)); }
        }

        public static bool IsTutorialRejected
        {
            get { return Convert.ToBoolean(PlayerPrefs.GetInt(IsTutorialRejectedKey, Convert.ToInt32(false))); }
            set { PlayerPrefs.SetInt(IsTutorialRejectedKey, Convert.ToInt32(value)); }
        }

        public static void ShowInfoMessage()
        {
            // The delegates capture this variable rather than its current value, so when a button
            // is pressed they see the message assigned below.
            InfoMessageBehaviour infoMessage = null;
            Action positiveAction =
                delegate
                {
                    infoMessage.StopNow();
                    LoadTutorialScene();
                };

            Action negativeAction =
                delegate
                {
                    infoMessage.StopNow();
                };

            Action neutralAction =
                delegate
                {
                    infoMessage.StopNow();
                    IsTutorialRejected = true;
                };

            infoMessage = InfoMessageTool.ShowInfoMessageWithButtons("Вы не проходили обучение по работе с комплексом. Хотите пройти обучение? Вы всегда можете пройти его позже, вызвав \"Обучение\" из главного меню.", "Да!", "Нет, спасибо!", "Не показывать!",
                positiveAction, negativeAction, neutralAction, 0f, InfoMessageBehaviour.IconType.Info);
        }

        public static void LoadTutorialScene()
        {
            GUIManager.Instance.SceneLoaderGui.LoadLevel("TutorialScene");
        }
    }
}
