/*
 * Base for named setting entries, with an integer Id that the settings loader uses as the
 * dictionary key, a Name and a PresentationName. The constructor sets all three together, and each
 * stays freely writable afterwards through its property.
 */
namespace IXDETO.Settings
{
    public class BaseSettingEntity
    {
        private int id;
        private string _name;
        private string presentationName;

        public BaseSettingEntity(int _id, string _name, string _presentationName)
        {
            this.Id = _id;
            this.Name = _name;
            this.PresentationName = _presentationName;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string PresentationName
        {
            get { return presentationName; }
            set { presentationName = value; }
        }
    }
}
