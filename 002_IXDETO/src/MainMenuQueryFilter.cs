/*
 * Narrows a sequence of works to those matching a query condition and returns them as an array.
 */
using System.Collections.Generic;
using System.Linq;

public class MainMenuQueryFilter
{
    public static MetaInfo.SceneMetaInfoBuild[] Filter(MainMenuQueryCondition cond,
        IEnumerable<MetaInfo.SceneMetaInfoBuild> works)
    {
        IEnumerable<MetaInfo.SceneMetaInfoBuild> WorkInfo = works;

        // A work is kept only if AR mode or normal mode has a status other than None on the
        // current platform.
        WorkInfo = works.Where(x => x.AR.StatusForCurrentPlatform != MetaInfo.AvailableStatus.None ||
                                    x.NormalMode.StatusForCurrentPlatform != MetaInfo.AvailableStatus.None);

        if (cond.SectionID != 0)
        {
            WorkInfo = WorkInfo.Where(x => x.SectionID == cond.SectionID);
        }
        if (cond.TypeOfWork != MetaInfo.SceneType.None)
        {
            WorkInfo = WorkInfo.Where(x => x.Type == cond.TypeOfWork);
        }
        if (cond.WorkLevel != 0)
        {
            WorkInfo = WorkInfo.Where(x => x.Class == cond.WorkLevel);
        }
        if (!string.IsNullOrEmpty(cond.SceneNameTemplate))
        {
            // Case-insensitive substring match: the template "opt" keeps a work named "Optics".
            WorkInfo = WorkInfo.Where(x => x.Name.ToLower().Contains(cond.SceneNameTemplate.ToLower()));
        }

        // The Where chain is deferred, so all conditions are evaluated here in one pass.
        return WorkInfo.ToArray();
    }
}
