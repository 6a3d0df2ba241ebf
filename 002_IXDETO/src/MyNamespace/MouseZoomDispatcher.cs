/*
 * Keeps the subscribed ZoomPriorityBehaviour components and, on each subscribe, unsubscribe or
 * notify, finds the highest Priority among the active ones; every behaviour at that priority gets
 * SetDefaultSources, and every other one gets the zero sources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using IXDETO;
using IXDETO.ZoomDispatcher;

namespace MyNamespace {
    public class MouseZoomDispatcher : MonoBehaviour {
        List<ZoomPriorityBehaviour> priorityBehaviours = new List<ZoomPriorityBehaviour>();

        public int CurrentPriority { get; private set; }

        /// <summary>
        /// There is no duplicate check: subscribing twice adds two entries, and each Remove drops
        /// only one.
        /// </summary>
        public void Subscribe(ZoomPriorityBehaviour zoomPriorityBehaviour) {
            priorityBehaviours.Add(zoomPriorityBehaviour);
            HandleSources();
        }

        public void UnSubscribe(ZoomPriorityBehaviour zoomPriorityBehaviour) {
            priorityBehaviours.Remove(zoomPriorityBehaviour);
            HandleSources();
        }

        public void Notify() {
            HandleSources();
        }

        void HandleSources() {
            var enabledPriorities = priorityBehaviours.Where(x => x.IsCurrentlyActive).ToList();
            if (enabledPriorities.Any()) {
                CurrentPriority = enabledPriorities.Max(x => x.Priority);
                // Behaviours at the winning priority get defaults even when inactive. Example:
                // table active at MaxValue-1, hidden menu at MaxValue, orbit active at 0, so
                // CurrentPriority is MaxValue-1; the table gets defaults, while the menu and the
                // orbit get zero sources.
                SetDefaultSources(priorityBehaviours.Where(x => x.Priority == CurrentPriority));
                SetZeroSources(priorityBehaviours.Where(x => x.Priority != CurrentPriority));
            }
            else {
                // With nothing active, every behaviour is muted and CurrentPriority keeps its
                // previous value.
                SetZeroSources(priorityBehaviours);
            }
        }

        void SetZeroSources(IEnumerable<ZoomPriorityBehaviour> notPrioritableBehaviours) {
            foreach (var behaviour in notPrioritableBehaviours) {
                behaviour.SetManagedSources(DefaultMouseFunctions.ZeroMouseScrollSource,
                                            DefaultMouseFunctions.ZeroMouseXSource,
                                            DefaultMouseFunctions.ZeroMouseYSource);
            }
        }

        void SetDefaultSources(IEnumerable<ZoomPriorityBehaviour> behaviours) {
            foreach (var behaviour in behaviours) {
                behaviour.SetDefaultSources();
            }
        }
    }
}
