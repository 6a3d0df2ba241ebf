/*
 * Settings page whose Apply applies its rows, then the shared Stereo3DSettings instance.
 */
namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
    public class Stereo3DContentController : ContentController
    {
        public override void Apply()
        {
            base.Apply();
            BaseSettings<Stereo3DSettings>.Instance.Apply();
        }
    }
}
