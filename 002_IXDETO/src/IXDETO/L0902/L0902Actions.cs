/*
 * A PlayMaker action that starts either the sphere pull-aside or the swing on the target's
 * Lab_09_02_Engine. It does this by raising the engine's matching flag, which the engine's Update
 * polls. Before raising the flag, it subscribes a one-shot listener, so the engine's
 * OnSphereDelayed or OnAnimationFinish UnityEvent becomes the matching FSM event. The action never
 * calls Finish, so the state stays entered until that event or another transition leaves it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using HutongGames.PlayMaker;

namespace IXDETO.L0902
{
    public class L0902Actions : FsmStateAction
    {
        public ActionType Type;
        public FsmGameObject Target;
        public FsmEvent OnSphereDelayed;
        public FsmEvent OnAnimationFinish;

        public override void OnEnter()
        {
            base.OnEnter();

            switch (Type)
            {
                // Делается задержка шарика на уровне развилки линии, где он находится в спокойном состоянии
                case ActionType.DelaySphere:
                    HandleDelaySphere();
                    break;

                // Включение анимации колебания шарика на подвесе
                case ActionType.Animate:
                    HandleAnimate();
                    break;

            }
        }

        private void HandleDelaySphere()
        {
            Lab_09_02_Engine engine;
            if (!CheckTarget(out engine))
                return;

            // The variable is declared before the lambda so the lambda can remove itself after its
            // first call. Without that, every later engine event would send the FSM event again.
            UnityAction delayUnityAction = null;
            delayUnityAction = () => { Fsm.Event(OnSphereDelayed); engine.OnSphereDelayed.RemoveListener(delayUnityAction); };

            engine.OnSphereDelayed.AddListener(delayUnityAction);
            // Subscribing before setting the flag means the listener is in place before the
            // engine's Update starts the coroutine that ends by invoking the event.
            engine.delaySphere = true;
        }

        private void HandleAnimate()
        {
            Lab_09_02_Engine engine;
            if (!CheckTarget(out engine))
                return;

            UnityAction animationUnityAction = null;
            animationUnityAction = () => { Fsm.Event(OnAnimationFinish); engine.OnAnimationFinish.RemoveListener(animationUnityAction); };

            engine.OnAnimationFinish.AddListener(animationUnityAction);
            // The engine's next Update resets its count, starts the swing and starts its timer.
            engine.ropeAnimation = true;
        }

        /// <summary>
        /// Returns false with engine null when Target is set to none, and false when the object has
        /// no Lab_09_02_Engine. In both cases the caller returns without subscribing, so no FSM
        /// event is sent.
        /// </summary>
        private bool CheckTarget(out Lab_09_02_Engine engine)
        {
            if (Target.IsNone)
            {
                engine = null;
                return false;
            }

            engine = Target.Value.GetComponent<Lab_09_02_Engine>();
            if (!engine)
            {
                return false;
            }

            return true;
        }

        public enum ActionType
        {
            DelaySphere,
            Animate,
        }
    }
}
