/*
 * Pauses and resumes the object's legacy Animation clips: pausing freezes every state by setting
 * its speed to zero and, if a PlayMaker state machine is assigned, sends it WaitingEvent; resuming
 * restores speed 1 when a clip is still playing, or otherwise starts the default clip with Play.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace IXDETO.L0706
{
    public class L0706_Main : MonoBehaviour
    {
        public PlayMakerFSM Fsm;

        #region Pause Play

        public void AnimationPause(int itsFinish)
        {
            foreach (AnimationState state in GetComponent<Animation>())
            {
                state.speed = 0;
            }
            if (Fsm != null) Fsm.SendEvent("WaitingEvent");
        }

        public void AnimationResume()
        {
            if (GetComponent<Animation>().isPlaying)
            {
                foreach (AnimationState state in GetComponent<Animation>())
                {
                    state.speed = 1;
                }
            }
            else
            {
                GetComponent<Animation>().Play();
            }
        }

        #endregion
        // Use this for initialization
        void Start () {
        
        }

        // Update is called once per frame
        void Update () {
        
        }
    }
}
