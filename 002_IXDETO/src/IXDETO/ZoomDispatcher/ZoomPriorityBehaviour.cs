/*
 * Base component that joins the MouseZoomDispatcher on GUIManager.Instance in Start and leaves it
 * on destroy; each change of IsCurrentlyActive re-runs the dispatcher, which then calls one of the
 * two virtual source methods on every subscriber.
 */
using UnityEngine;
using System;
using MyNamespace;

namespace IXDETO.ZoomDispatcher {
    public class ZoomPriorityBehaviour : MonoBehaviour {
        public int Priority = PrioritiesConstants.DefaultPriority;

        public virtual bool IsCurrentlyActive {
            get { return isCurrentlyActive; }
            // Only the behaviour itself can change its activity, and no notify happens until Start
            // has found a dispatcher.
            protected set {
                isCurrentlyActive = value;
                if (dispatcher) {
                    dispatcher.Notify();
                }
            }
        }

        public virtual void SetDefaultSources() {
            // for override
        }

        public virtual void SetManagedSources(Func<float> mouseScrollSource, Func<float> mouseXSource, Func<float> mouseYSource) {
            // for override
        }

        /// <summary>
        /// Unity calls OnEnable before Start, so this first assignment lands while dispatcher is
        /// still null and notifies nothing.
        /// </summary>
        protected virtual void OnEnable() {
            IsCurrentlyActive = true;
        }

        protected virtual void OnDisable() {
            IsCurrentlyActive = false;
        }

        protected virtual void Start() {
            dispatcher = GUIManager.Instance.GetComponent<MouseZoomDispatcher>();
            if (dispatcher != null) {
                dispatcher.Subscribe(this);
            }
        }

        protected void OnDestroy() {
            if (dispatcher != null) {
                dispatcher.UnSubscribe(this);
            }
        }

        protected MouseZoomDispatcher dispatcher;
        bool isCurrentlyActive;
    }
}
