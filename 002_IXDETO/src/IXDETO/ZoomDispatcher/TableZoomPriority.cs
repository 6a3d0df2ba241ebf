/*
 * Registers an always-active behaviour at table priority; assigning IsCurrentlyActive after
 * Priority makes the dispatcher re-evaluate with the new value.
 */
using UnityEngine;
using IXDETO.ZoomDispatcher;

namespace IXDETO.ZoomDispatcher {
    public class TableZoomPriority : ZoomPriorityBehaviour {
        protected override void Start() {
            base.Start();
            Priority = PrioritiesConstants.TablePriority;
            IsCurrentlyActive = true;
        }
    }
}
