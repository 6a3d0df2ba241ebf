/*
 * Holds only an integer Id behind a plain get-set property.
 */
namespace IXDETO.Settings
{
    public class BaseDefaultSettingEntity
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
