// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: Fsm, the state machine, with FsmState and FsmTransition.
//
// Building an FSM in code (the graphs live in scenes, which are not written):
//     var fsm = gameObject.AddComponent<PlayMakerFSM>().Fsm;
//     fsm.AddState("Round", new FloatRound { floatVariable = x, storeFloatResult = y });   // the first state added is the start state
//     fsm.AddState("Done");
//     fsm.AddTransition("Round", "FINISHED", "Done");                                     // from, event name, to
//     fsm.StartState = "Round";                                                            // optional
//     fsm.Variables.GetFsmFloat("x");                                                      // a named variable, added if missing
// PlayMakerFSM starts the FSM in its Start and drives it from Update/LateUpdate/FixedUpdate on the engine loop
// (fsm.Start() starts it by hand). Entering a state runs OnEnter of its actions in order; each frame the unfinished
// ones get OnUpdate, OnLateUpdate and OnFixedUpdate; when all have finished the FSM sends FINISHED. An event that the
// active state has a transition for calls OnExit of its actions and enters the target state; other events are dropped.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        private readonly List<FsmState> states = new List<FsmState>();
        private readonly List<KeyValuePair<FsmEvent, float>> delayedEvents = new List<KeyValuePair<FsmEvent, float>>();

        // Counts state entries, so that a loop over a state's actions sees when an event moved the FSM on.
        private int entries;

        public Fsm(PlayMakerFSM owner)
        {
            Owner = owner;
            Name = "FSM";
            Variables = new FsmVariables();
        }

        public PlayMakerFSM Owner { get; private set; }

        public GameObject GameObject
        {
            get { return Owner.gameObject; }
        }

        public string Name { get; set; }

        public FsmVariables Variables { get; private set; }

        public string StartState { get; set; }

        public FsmState ActiveState { get; private set; }

        public string ActiveStateName
        {
            get { return ActiveState == null ? null : ActiveState.Name; }
        }

        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            var state = new FsmState(this, name, actions);
            foreach (var action in actions)
            {
                action.Fsm = this;
                action.State = state;
                // As the serializer does, a variable field left unset holds a fresh default variable.
                foreach (var field in action.GetType().GetFields().Where(f => typeof(NamedVariable).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract))
                {
                    if (field.GetValue(action) == null)
                    {
                        field.SetValue(action, System.Activator.CreateInstance(field.FieldType));
                    }
                }
            }
            states.Add(state);
            if (StartState == null)
            {
                StartState = name;
            }
            return state;
        }

        public void AddTransition(string fromState, string eventName, string toState)
        {
            GetState(fromState).Transitions.Add(new FsmTransition(eventName, toState));
        }

        public void Start()
        {
            if (StartState != null)
            {
                EnterState(GetState(StartState));
            }
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return ownerDefault.OwnerOption == OwnerOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
        }

        public void Event(string eventName)
        {
            if (ActiveState == null)
            {
                return;
            }
            var transition = ActiveState.Transitions.FirstOrDefault(t => t.EventName == eventName);
            if (transition == null)
            {
                return;
            }
            foreach (var action in ActiveState.Actions)
            {
                action.OnExit();
            }
            EnterState(GetState(transition.ToState));
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null)
            {
                Event(fsmEvent.Name);
            }
        }

        // Sends the event after delay seconds of FSM updates, unless the FSM leaves the state first.
        public void DelayedEvent(FsmEvent fsmEvent, float delay)
        {
            delayedEvents.Add(new KeyValuePair<FsmEvent, float>(fsmEvent, delay));
        }

        // Sends the event to the FSMs named fsmName on the game object.
        public void SendEventToFsmOnGameObject(GameObject gameObject, string fsmName, string eventName)
        {
            foreach (var fsm in gameObject.GetComponents<PlayMakerFSM>())
            {
                if (fsm.FsmName == fsmName)
                {
                    fsm.SendEvent(eventName);
                }
            }
        }

        internal void Update()
        {
            if (ActiveState == null)
            {
                return;
            }
            int entry = entries;
            for (int i = 0; i < delayedEvents.Count; i++)
            {
                var due = delayedEvents[i];
                delayedEvents[i] = new KeyValuePair<FsmEvent, float>(due.Key, due.Value - Time.deltaTime);
            }
            foreach (var due in delayedEvents.Where(d => d.Value <= 0f).ToList())
            {
                delayedEvents.Remove(due);
                Event(due.Key);
                if (entries != entry)
                {
                    return;
                }
            }
            RunActions(action => action.OnUpdate());
        }

        internal void LateUpdate()
        {
            RunActions(action => action.OnLateUpdate());
        }

        internal void FixedUpdate()
        {
            RunActions(action => action.OnFixedUpdate());
        }

        private void RunActions(System.Action<FsmStateAction> step)
        {
            var state = ActiveState;
            if (state == null)
            {
                return;
            }
            int entry = entries;
            foreach (var action in state.Actions)
            {
                if (!action.Finished)
                {
                    step(action);
                    if (entries != entry)
                    {
                        return;
                    }
                }
            }
            if (state.Actions.All(a => a.Finished))
            {
                Event(FsmEvent.Finished);
            }
        }

        private void EnterState(FsmState state)
        {
            ActiveState = state;
            delayedEvents.Clear();
            int entry = ++entries;
            foreach (var action in state.Actions)
            {
                action.Finished = false;
            }
            foreach (var action in state.Actions)
            {
                action.OnEnter();
                if (entries != entry)
                {
                    return;
                }
            }
            if (state.Actions.All(a => a.Finished))
            {
                Event(FsmEvent.Finished);
            }
        }

        private FsmState GetState(string name)
        {
            return states.First(s => s.Name == name);
        }
    }

    public class FsmState
    {
        internal FsmState(Fsm fsm, string name, FsmStateAction[] actions)
        {
            Fsm = fsm;
            Name = name;
            Actions = actions;
            Transitions = new List<FsmTransition>();
        }

        public Fsm Fsm { get; private set; }

        public string Name { get; private set; }

        public FsmStateAction[] Actions { get; private set; }

        public List<FsmTransition> Transitions { get; private set; }
    }

    public class FsmTransition
    {
        public FsmTransition(string eventName, string toState)
        {
            EventName = eventName;
            ToState = toState;
        }

        public string EventName { get; private set; }

        public string ToState { get; private set; }
    }
}
