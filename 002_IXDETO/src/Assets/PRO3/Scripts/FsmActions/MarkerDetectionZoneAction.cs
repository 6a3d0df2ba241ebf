/*
 * Connects a PlayMaker state to the shared marker detection zone. OnEnter can start checking after
 * a delay, set which marker number to look for, and subscribe a handler that sends the OnDetect
 * event into this FSM. The handler is kept in detectHandler so that later entries and OnExit can
 * unsubscribe the same delegate instance. OnlyThisState decides whether that handler outlives the
 * state.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.PRO3.Scripts.FsmActions
{
    [ActionCategory("NEW GUI")]
    public class MarkerDetectionZoneAction : ParentActions
    {
        public FsmFloat Delay;
        public FsmEvent OnDetect;
        public FsmBool OnlyThisState; // for onDetect if true onDetect event will end after first call
        public FsmInt DetectedMarkerNumber;

        private string[] options;
        private Dictionary<string, OptionInfo> optionsInfo;
        /// <summary>
        /// Holds the delegate this action last added to onDetect, because a lambda can only be
        /// removed with the same instance.
        /// </summary>
        private Action detectHandler;


        public MarkerDetectionZoneAction()
        {
            options = new string[] { "StartChecking", "OnDetect", "DetectedMarkerNumber" };
            optionsInfo = new Dictionary<string, OptionInfo>()
            {
                {"StartChecking", new OptionInfo("StartChecking", new[] {"Delay"})},
                {"OnDetect", new OptionInfo("OnDetect", new [] {"OnDetect", "OnlyThisState" })},
                {"DetectedMarkerNumber", new OptionInfo("DetectedMarkerNumber", new [] {"DetectedMarkerNumber" })}
            };
        }


        public override void OnEnter()
        {
            foreach (int index in GetChoicedIndexes())
            {
                var option = options[index];
                if (option == "StartChecking")
                {
                    GUIManager.Instance.MarkerDetectionZone.StartChecking(Delay.Value);
                    // Finish is reached only through StartChecking; if only OnDetect or
                    // DetectedMarkerNumber is chosen, the action stays active until the state
                    // exits.
                    if (!everyFrame.Value) Finish();
                }

                if (option == "OnDetect")
                {
                    if (OnDetect != null)
                    {
                        // Declared before it is assigned, so the lambda body can refer to itself
                        // when it unsubscribes.
                        Action action = null;
                        action = () =>
                        {
                            Fsm.Event(OnDetect);
                            // With OnlyThisState the handler removes itself after its first call;
                            // otherwise it stays subscribed, and the next entry replaces it.
                            if (OnlyThisState.Value)
                                GUIManager.Instance.MarkerDetectionZone.onDetect -= action;
                        };
                        // Removing the previous handler first keeps at most one delegate from this
                        // action on onDetect, so re-entering the state does not make one detection
                        // fire OnDetect twice. Removing a null or absent delegate does nothing.
                        GUIManager.Instance.MarkerDetectionZone.onDetect -= detectHandler;
                        GUIManager.Instance.MarkerDetectionZone.onDetect += action;
                        detectHandler = action;
                        
                    }
                }

                if (option == "DetectedMarkerNumber")
                {
                    GUIManager.Instance.MarkerDetectionZone.MarkerToCheck = DetectedMarkerNumber.Value;
                }

            }
        }

        public override void OnExit()
        {
            // Without OnlyThisState the handler is left subscribed past the state, so a later
            // detection still sends OnDetect to this FSM.
            if (detectHandler != null && OnlyThisState.Value)
            {
                GUIManager.Instance.MarkerDetectionZone.onDetect -= detectHandler;
                detectHandler = null;
            }
        }

        public override void OnUpdate()
        {
            foreach (int index in GetChoicedIndexes())
            {
                var option = options[index];
                Debug.Log("OnUpdate");
            }
        }

        public override string[] OPTIONS()
        {
            return options;
        }

        public override Dictionary<string, OptionInfo> OptionsInfos()
        {
            return optionsInfo;
        }
    }
}
