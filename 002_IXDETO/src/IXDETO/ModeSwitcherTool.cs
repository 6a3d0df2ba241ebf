namespace IXDETO {
    /// <summary>
    /// Switches between AR and normal camera by writing the UseAR setting. CamManager.ARActive is
    /// read as the current mode.
    /// </summary>
    public class ModeSwitcherTool {
        public static bool IsCurrentWorkSupportBothMode {
            get {
                return ScenesDescriptions.Current.IsSupportBothMode;
            }
        }

        public static bool TrySwitchMode() {
            // Returns false and changes nothing when the current scene does not support both
            // modes.
            if (IsCurrentWorkSupportBothMode) {
                if (CamManager.ARActive) {
                    BaseSettings<ARSettings>.Instance.UseAR.Value = false;
                } else {
                    BaseSettings<ARSettings>.Instance.UseAR.Value = true;
                }
                return true;
            }
            return false;
        }

        public static void ResetToNormal() {
            // Does nothing if already in normal mode or if normal mode's status on this platform is
            // None.
            if (CamManager.ARActive && ScenesDescriptions.Current.NormalMode.StatusForCurrentPlatform != MetaInfo.AvailableStatus.None) {
                BaseSettings<ARSettings>.Instance.UseAR.Value = false;
            }
        }

        public static void ResetToAR() {
            // Does nothing if AR is already active or if AR's status on this platform is None.
            if (!CamManager.ARActive && ScenesDescriptions.Current.AR.StatusForCurrentPlatform != MetaInfo.AvailableStatus.None) {
                BaseSettings<ARSettings>.Instance.UseAR.Value = true;
            }
        }
    }
}
