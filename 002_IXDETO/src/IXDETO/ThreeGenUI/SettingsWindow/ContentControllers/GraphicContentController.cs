/*
 * Settings page whose Apply applies its rows, then the shared GraphicSettings instance.
 */
namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
    public class GraphicContentController : ContentController
    {
        public override void Apply()
        {
            base.Apply();
            BaseSettings<GraphicSettings>.Instance.Apply();
        }
    }
}
