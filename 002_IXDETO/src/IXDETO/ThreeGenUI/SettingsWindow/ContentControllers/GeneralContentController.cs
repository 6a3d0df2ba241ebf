namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
    /// <summary>
    /// Uses the base behaviour: applies its rows and no settings object.
    /// </summary>
    public class GeneralContentController : ContentController
    {
    }
}
