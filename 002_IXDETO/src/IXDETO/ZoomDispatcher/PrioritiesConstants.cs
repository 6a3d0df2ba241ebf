/*
 * Priority levels the dispatcher compares; the higher value wins, so the main menu beats the
 * table, which beats the default.
 */
using System;

namespace IXDETO.ZoomDispatcher {
    public class PrioritiesConstants {
        public const int DefaultPriority = 0;
        public const int MainMenuPriority = Int32.MaxValue;
        public const int TablePriority = Int32.MaxValue - 1;
    }
}
