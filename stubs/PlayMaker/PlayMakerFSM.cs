// Stand-in for PlayMaker, which can't be had here: PlayMakerFSM, the component that holds an FSM and runs it on the engine loop.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    private Fsm fsm;

    public Fsm Fsm
    {
        get { return fsm ?? (fsm = new Fsm(this)); }
    }

    public string FsmName
    {
        get { return Fsm.Name; }
        set { Fsm.Name = value; }
    }

    public FsmVariables FsmVariables
    {
        get { return Fsm.Variables; }
    }

    public string ActiveStateName
    {
        get { return Fsm.ActiveStateName; }
    }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    private void Start()
    {
        Fsm.Start();
    }

    private void Update()
    {
        Fsm.Update();
    }

    private void LateUpdate()
    {
        Fsm.LateUpdate();
    }

    private void FixedUpdate()
    {
        Fsm.FixedUpdate();
    }
}
