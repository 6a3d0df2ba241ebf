/*
 * Checks every frame until the change log has been shown and, outside Demo, until
 * KeyActivatorUtils also reports activation. It then shows the tutorial info message once if the
 * tutorial was neither shown nor rejected, and removes itself.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class TutorialChecker : MonoBehaviour
    {
        /// <summary>
        /// Demo drops the activation requirement.
        /// </summary>
        public bool Demo = true;

        private void Update()
        {
            Check();
        }

        private bool isChecked;

        private void Check()
        {
            if(!isChecked)
            {
                if(Demo)
                {
                    if(IXDETO.ThreeGenUI.ChangeLog.ChangeLogTools.IsChangeLogShowed)
                    {
                        isChecked = true;
                        if(!TutorialTools.IsTutorialShowed && !TutorialTools.IsTutorialRejected)
                        {
                            TutorialTools.ShowInfoMessage();
                        }
                    }
                }
                else 
                if(KeyActivatorUtils.IsActivated && IXDETO.ThreeGenUI.ChangeLog.ChangeLogTools.IsChangeLogShowed)
                {
                    isChecked = true;
                    if(!TutorialTools.IsTutorialShowed && !TutorialTools.IsTutorialRejected)
                    {
                        TutorialTools.ShowInfoMessage();
                    }
                }
            }
            // Destroys only this component, which stops the checking while the game object stays.
            if(isChecked)
            {
                Destroy(this);
            }
        }
    } 
}
