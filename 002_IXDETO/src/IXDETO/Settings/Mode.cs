/*
 * A mode entry carrying only the base Id, Name and PresentationName.
 */
namespace IXDETO.Settings
{
    public class Mode : BaseSettingEntity
    {
        public Mode(int _id, string _name, string _presentationName)
            : base(_id, _name, _presentationName)
        { }
    }
}
