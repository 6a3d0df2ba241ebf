/*
 * A locale entry carrying only the base Id, Name and PresentationName.
 */
namespace IXDETO.Settings
{
    public class Locale : BaseSettingEntity
    {
        public Locale(int _id, string _name, string _presentationName)
            : base(_id, _name, _presentationName)
        { }
    }
}
