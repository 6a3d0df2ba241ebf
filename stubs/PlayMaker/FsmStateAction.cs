// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: FsmStateAction, the base of every action an FSM state runs.
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        // Set by Fsm.AddState.
        public Fsm Fsm { get; internal set; }

        public FsmState State { get; internal set; }

        public GameObject Owner
        {
            get { return Fsm.GameObject; }
        }

        // Cleared when the state is entered; a state whose actions have all finished sends FINISHED.
        public bool Finished { get; internal set; }

        public void Finish()
        {
            Finished = true;
        }

        // Puts the action's fields back to their defaults (the editor calls it; the FSM doesn't).
        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnLateUpdate()
        {
        }

        public virtual void OnFixedUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Fsm.Owner.StartCoroutine(routine);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
