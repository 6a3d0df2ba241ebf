/*
 * Static catalogue of works and sections for the main menu, built lazily. The first query reads
 * sections from the Section enum and works from ScenesDescriptions.ScenesInfo, links each work ID
 * to its section, then drops sections with no work available on the current platform. Public
 * queries filter this cache, and NextDemo and PreviousDemo step through the demos of the current
 * work's section that support the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using IXDETO.MainMenu;
using MetaInfo;
using UnityEngine;
using System;
using Newtonsoft.Json;
using System.Linq;

public class MainMenuInfoContainer {
    public static SceneMetaInfoBuild CurrentWork { get { return ScenesDescriptions.Current; } }

    public static SceneMetaInfoBuild[] GetWorkInfoBySceneName(string sceneName){
        CheckAndParse();
        return works.Where(x => x.NormalizedSceneName == sceneName).ToArray();
    }

    /// <summary>
    /// Takes candidates with a higher ID than the current work, or wraps to all candidates, which
    /// may include the current work. Example: with candidate IDs 3, 5, 8 and current 5, only 8 is
    /// left; with current 8 none is higher, so all three are sorted with the Comparer and the first
    /// is returned.
    /// </summary>
    public static bool NextDemo(out SceneMetaInfoBuild next) {
        var demos = DemosFromSameSection(CurrentWork).Where(x => x.IsSupportCurrentMode).ToList();
        if (demos.Count > 0) {
            var sortedByIdIncrease = demos.Where(x => x.ID > CurrentWork.ID).ToList();
            var filteredByCurrentMode = sortedByIdIncrease.Count > 0 ? sortedByIdIncrease : demos;
            filteredByCurrentMode.Sort(new SceneMetaInfoBuild.Comparer());
            next = filteredByCurrentMode.First();
            return true;
        }
        else {
            next = null;
            return false;
        }
    }

    /// <summary>
    /// Mirror of NextDemo: it takes IDs below the current one, falls back to every candidate, and
    /// returns the last one after sorting.
    /// </summary>
    public static bool PreviousDemo(out SceneMetaInfoBuild previous) {
        var demos = DemosFromSameSection(CurrentWork).Where(x => x.IsSupportCurrentMode).ToList();
        if (demos.Count > 0) {
            var sortedByIdIncrease = demos.Where(x => x.ID < CurrentWork.ID).ToList();
            var filteredByCurrentMode = sortedByIdIncrease.Count > 0 ? sortedByIdIncrease : demos;
            filteredByCurrentMode.Sort(new SceneMetaInfoBuild.Comparer());
            previous = filteredByCurrentMode.Last();
            return true;
        }
        else {
            previous = null;
            return false;
        }
    }

    public static SceneMetaInfoBuild[] GetWorkInfo(MainMenuQueryCondition cond) {
        CheckAndParse();
        return MainMenuQueryFilter.Filter(cond, works).ToArray();
    }

    /// <summary>
    /// Returns a new array on each call over the shared cached sections.
    /// </summary>
    public static LegacySection[] GetSectionInfo() {
        CheckAndParse();
        return sections.ToArray();
    }

    static IEnumerable<SceneMetaInfoBuild> DemosFromSameSection(SceneMetaInfoBuild target) {
        CheckAndParse();
        var cond = new MainMenuQueryCondition {
            SectionID = target.SectionID,
            TypeOfWork = SceneType.Demo
        };
        return GetWorkInfo(cond);
    }

    /// <summary>
    /// Sections with ID 0 are left out, just as ParseWorks skips works with ID 0.
    /// </summary>
    static List<LegacySection> ParseSections() {
        var full = OtherUtils.EnumToList<Section>().Select(x => LegacySection.SceneMetaInfoSectionToSection(x));
        return full.Where(section => section.Id != 0).ToList();
    }

    static List<SceneMetaInfoBuild> ParseWorks() {
        var result = new List<SceneMetaInfoBuild>();
        foreach (var wrk in ScenesDescriptions.ScenesInfo) {
            if (wrk.ID == 0) {
                continue;
            }
            result.Add(wrk);
            // A work whose SectionID matches no parsed section still goes into the works list; it
            // is just not linked to a section.
            if (sections.Any(x => x.Id == wrk.SectionID)) {
                var section = sections.Find(x => x.Id == wrk.SectionID);
                section.WorkIds.Add(wrk.ID);
            }
        }
        return result;
    }

    /// <summary>
    /// isParsed is set only after all three steps, since HandleEmptySection needs both lists
    /// filled.
    /// </summary>
    static void CheckAndParse() {
        if (!isParsed) {
            sections = ParseSections();
            works = ParseWorks();
            HandleEmptySection();
            isParsed = true;
        }
    }

    static void HandleEmptySection() {
        // A work counts if either AR or normal mode has a status other than None on the current
        // platform; a section with no such work is removed even though its WorkIds were already
        // filled.
        var target = works.Where(x => !(x.AR.StatusForCurrentPlatform == AvailableStatus.None 
            && x.NormalMode.StatusForCurrentPlatform == AvailableStatus.None));
        sections.RemoveAll(x => target.All(y => y.SectionID != x.Id));
    }

    static bool isParsed;
    static List<SceneMetaInfoBuild> works;
    static List<LegacySection> sections;
}
