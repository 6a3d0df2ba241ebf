/*
 * Holds a main-menu section record and builds one from a MetaInfo.Section value, using the enum's
 * integer as Id, its description as Name and an empty work-id list.
 */
using System.Collections.Generic;

namespace IXDETO.MainMenu
{
    public struct LegacySection
    {
        public int Id;
        public string Name;
        public List<int> WorkIds;

        public static LegacySection SceneMetaInfoSectionToSection(MetaInfo.Section section)
        {
            return new LegacySection()
            {
                Id = (int) section,
                Name = OtherUtils.GetEnumDescription(section),
                WorkIds = new List<int>()
            };
        }
    }
}
