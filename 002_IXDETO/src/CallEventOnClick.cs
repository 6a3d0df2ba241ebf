/*
 * Forwards OnClick to fsm by sending the event named by evnt.
 */
using UnityEngine;

public class CallEventOnClick : MonoBehaviour
{
    public HutongGames.PlayMaker.FsmEvent evnt;
    public PlayMakerFSM fsm;
    void OnClick()
    {
        fsm.SendEvent(evnt.Name);
    }
}
