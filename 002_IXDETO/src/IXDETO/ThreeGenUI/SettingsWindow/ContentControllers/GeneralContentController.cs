/*
 * Settings page whose Apply also applies the shared InterfaceSettings instance.
 */
namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
    public class GeneralContentController : ContentController
    {
        public override void Apply()
        {
            // Rows are applied before InterfaceSettings.Apply runs.
            base.Apply();
            BaseSettings<InterfaceSettings>.Instance.Apply();
        }
    }
}
