/*
 * Connects a MouseOrbitWithWheelZoom component to the dispatcher at default priority, so while any
 * higher view is active it gets muted sources, except under the table, where only scroll is muted.
 */
using System;
using IXDETO;
using IXDETO.ZoomDispatcher;
using UnityEngine;

namespace IXDETO.ZoomDispatcher {
    public class MouseOrbitWithWheelZoomPriority : ZoomPriorityBehaviour {
        public override void SetDefaultSources() {
            if (zoom) {
                zoom.ResetSourcesToDefault();
            }
        }

        public override void SetManagedSources(Func<float> mouseScrollSource, Func<float> mouseXSource, Func<float> mouseYSource) {
            if (zoom) {
                // Under the table priority, X and Y take whatever ResetSourcesToDefault sets, and
                // only scroll takes the muted function, so orbiting still works but wheel zoom
                // does not.
                if (dispatcher.CurrentPriority != PrioritiesConstants.TablePriority) {
                    zoom.MouseScrollSource = mouseScrollSource;
                    zoom.MouseXSource = mouseXSource;
                    zoom.MouseYSource = mouseYSource;
                }
                else {
                    zoom.ResetSourcesToDefault();
                    zoom.MouseScrollSource = mouseScrollSource;
                }
            }
        }

        protected override void Start() {
            base.Start();
            // base.Start has already run the dispatcher with zoom unset, and the if (zoom) checks
            // skip that pass; the IsCurrentlyActive assignment below notifies again with zoom
            // assigned.
            zoom = GetComponent<MouseOrbitWithWheelZoom>();
            IsCurrentlyActive = true;
        }

        MouseOrbitWithWheelZoom zoom;
    }
}
