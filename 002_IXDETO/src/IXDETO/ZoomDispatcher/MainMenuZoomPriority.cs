/*
 * Gives the main menu the top zoom priority and marks it active exactly while the menu is visible,
 * so the dispatcher recomputes sources on every visibility change.
 */
using IXDETO;
using IXDETO.ZoomDispatcher;
using UnityEngine;

namespace IXDETO.ZoomDispatcher {
    public class MainMenuZoomPriority : ZoomPriorityBehaviour {
        protected override void Start() {
            base.Start();
            // While the menu is visible it outranks every other view.
            Priority = PrioritiesConstants.MainMenuPriority;
            GUIManager.Instance.MainMenu.OnVisibleChange += OnMainMenuVisibilityChange;
            // Setting IsCurrentlyActive here also notifies the dispatcher, which base.Start
            // subscribed while Priority was still the default.
            OnMainMenuVisibilityChange();
        }

        void OnMainMenuVisibilityChange() {
            IsCurrentlyActive = GUIManager.Instance.MainMenu.Visibility;
        }
    }
}
