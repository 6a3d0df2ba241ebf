/*
 * Reads the shipped data files and text assets through the program code that uses them, and checks
 * what comes out. That covers the scene list, menu sections and filters, the bundle manifest,
 * version and revision labels, settings, localized strings, help hints, panel depths and the
 * settings window layout. Each test starts from EngineHost.Reset. Tests that load levels register
 * their scenes with EngineHost and advance frames with Step or Run. Those that use
 * GUIManager.Instance call GuiPrefabTests.ForgetGui before it is read.
 */
using System.Linq;
using HutongGames.PlayMaker;
using IXDETO.ThreeGenUI;
using UnityEngine;
using Xunit;

// The data files (StreamingAssets) and text assets (Resources) that ship with the program, read by the code that reads them.

// Jobs 6 and 7: UDF/scenes.dat through ScenesDescriptions, the main menu's container and filters, WorkAvailabilityChecker;
// UDF/Bundles/RootManifest through the bundle reader; UDF/bundleinfo.txt through SceneLoaderGUI.
public class ScenesDataTests
{
    [Fact]
    public void MenuReadsSectionsClassesTypesAndSearchFromScenesDat()
    {
        EngineHost.Reset();
        var scenes = ScenesDescriptions.ScenesInfo;
        Assert.Contains(scenes, s => s.NormalizedSceneName == "MainScene");
        Assert.Contains(scenes, s => s.NormalizedSceneName == "TutorialScene");
        Assert.Contains(scenes, s => s.NormalizedSceneName == "Lab 08.05");

        var sections = MainMenuInfoContainer.GetSectionInfo();
        Assert.NotEmpty(sections);
        Assert.All(sections, s => Assert.NotEmpty(s.WorkIds));

        // Only the labs of level 8 in section 4 pass all three filters. Names are sorted before
        // comparing, so the order the container returns doesn't matter.
        var grade8Labs = MainMenuInfoContainer.GetWorkInfo(new MainMenuQueryCondition { TypeOfWork = MetaInfo.SceneType.Lab, WorkLevel = 8, SectionID = 4 });
        Assert.Equal(new[] { "Lab 08.05", "Lab 08.06", "Lab 08.07", "Lab 08.08", "Lab 08.09", "Lab 08.21", "Lab 08.22", "Lab 08.23" },
            grade8Labs.Select(w => w.NormalizedSceneName).OrderBy(n => n));
        var found = MainMenuInfoContainer.GetWorkInfo(new MainMenuQueryCondition { SceneNameTemplate = "МАЯТНИК" });
        // The name template matches exactly three works, all of them labs.
        Assert.Equal(3, found.Length);
        Assert.All(found, w => Assert.Equal(MetaInfo.SceneType.Lab, w.Type));

        AssetBundleManifest manifest = OtherUtils.GetAssetBundleFromStreamingAssets("UDF/Bundles/RootManifest").LoadAsset("AssetBundleManifest") as AssetBundleManifest;
        // The manifest lists the lower-cased names of the scenes marked IncludeToBundle, in the
        // same order as the scene list.
        Assert.Equal(scenes.Where(s => s.IncludeToBundle).Select(s => s.NormalizedSceneName.ToLower()), manifest.GetAllAssetBundles());
    }

    [Fact]
    public void AvailabilityCheckerForcesAModeSwitchForANormalModeLessWork()
    {
        EngineHost.Reset();
        // The checker survives level loads through DontDestroyOnLoad. With AR off, Lab 08.05
        // raises no message after a frame, while Lab 09.12 raises exactly one InfoMessageBehaviour
        // whose text asks for the other mode.
        EngineHost.RegisterScene("MainScene", () => { });
        EngineHost.RegisterScene("Lab 08.05", () => { });
        EngineHost.RegisterScene("Lab 09.12", () => { });
        CamManager.ARActive = false;
        var checker = new GameObject("Checker").AddComponent<WorkAvailabilityChecker>();
        Object.DontDestroyOnLoad(checker.gameObject);

        Application.LoadLevel("Lab 08.05");
        EngineHost.Step();
        Assert.Empty(Object.FindObjectsOfType<InfoMessageBehaviour>());

        Application.LoadLevel("Lab 09.12");
        EngineHost.Step();
        var message = Object.FindObjectsOfType<InfoMessageBehaviour>().Single();
        Assert.Contains(message.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.text.Contains("режим дополненной реальности"));
    }

    [Fact]
    public void SceneLoaderLoadsStraightFromTheBuildWithBundleModeOff()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        EngineHost.RegisterScene("MainScene", () => { });
        EngineHost.RegisterScene("Demo 09.18", () => new GameObject("Reactor"));
        Application.LoadLevel("MainScene");
        SceneLoaderGUI loader = GUIManager.Instance.SceneLoaderGui;

        // Five frames are allowed for the load; the demo's scene builder must then have made its
        // Reactor object, and the label must read 100%.
        loader.LoadLevel("Demo 09.18");
        EngineHost.Run(5);

        Assert.Equal("Demo 09.18", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Reactor"));
        Assert.False(loader.IsLoading);
        Assert.Equal("Загрузка... 100%", loader.PercentageLabel.text);
    }
}

// Jobs 9 and 18: UDF/version.txt through VersionTool, VersionLoader and the change log; Data/revision.txt through MainInterfaceRevision.
public class VersionDataTests
{
    [Fact]
    public void VersionFileGivesTheVersionAndTheChangeLogIsDueOnce()
    {
        EngineHost.Reset();
        // The three saved change-log version keys are removed, so the change log counts as not
        // shown yet.
        foreach (string part in new[] { "major", "minor", "commit" })
        {
            PlayerPrefs.DeleteKey("change_log_" + part + "_version_saved_key");
        }
        var info = VersionTool.Info;
        Assert.True(info.IsValidVersionInfo);
        // version.txt must give 2.4.812, while the revision label carries the same commit 812
        // after 0.1.
        Assert.Equal(2, info.MajorVersion);
        Assert.Equal(4, info.MinorVersion);
        Assert.Equal(812, info.CommitNumber);
        Assert.False(IXDETO.ThreeGenUI.ChangeLog.ChangeLogTools.IsChangeLogShowed);

        var labelObject = new GameObject("Version");
        var loader = labelObject.AddComponent<VersionLoader>();
        loader.label = labelObject.AddComponent<UILabel>();
        var revision = new GameObject("Revision").AddComponent<MainInterfaceRevision>();
        revision.label = revision.gameObject.AddComponent<UILabel>();
        // One frame lets both loaders fill their labels.
        EngineHost.Step();

        Assert.Equal(info.Version, loader.label.text);
        Assert.Contains("ver: 0.1.812", revision.label.text);
    }
}

// Job 8 (the settings loader's part): Data/XML/settings.xml through SettingsLoader.
public class SettingsDataTests
{
    [Fact]
    public void SettingsLoaderReadsLocalesThemesAndModes()
    {
        EngineHost.Reset();
        var loader = SettingsLoader.instance;

        Assert.Equal("RUSSIAN", loader.CURRENT_LOCALE.Name);
        // The current locale agrees with StringInitializator's, the first theme's name is
        // ThemeOne's localized name, and of the three modes the first is current.
        Assert.Equal(StringInitializator.instance.LOCALE, loader.CURRENT_LOCALE.Name);
        Assert.Equal("Первая тема", loader.CURRENT_THEME.PresentationName);
        Assert.Equal(EnumLocalizator.LocalizedName(InterfaceSettings.ThemeType.ThemeOne), loader.THEMES[0].PresentationName);
        Assert.False(string.IsNullOrEmpty(loader.CURRENT_THEME.ThemeStyle.Path));
        Assert.Equal(3, loader.MODES.Count);
        Assert.Same(loader.MODES[0], loader.CURRENT_MODE);
    }
}

// Job 16: XML/Localization/RUSSIAN/STRINGS through StringInitializator and the LoadStringsFromXML action in an FSM.
public class LocalizationDataTests
{
    [Fact]
    public void StringsLoadByIdAndFillTheFsmVariablesNamedAfterThem()
    {
        EngineHost.Reset();
        Assert.Equal("Свинцовая пластина", StringInitializator.instance.GetStringById("D0917_MATERIAL_3").Value);

        var fsm = new GameObject("Demo").AddComponent<PlayMakerFSM>().Fsm;
        // Fetching variables by name adds them to the FSM before it runs. After one frame the
        // action has filled the one named after a string id, left notAnId as it was, and finished
        // into Done.
        var material = fsm.Variables.GetFsmString("D0917_MATERIAL_1");
        var other = fsm.Variables.GetFsmString("notAnId");
        other.Value = "kept";
        fsm.AddState("Load", new LoadStringsFromXML());
        fsm.AddState("Done");
        fsm.AddTransition("Load", "FINISHED", "Done");
        EngineHost.Step();

        Assert.Equal("Done", fsm.ActiveStateName);
        Assert.Equal("Лист бумаги", material.Value);
        Assert.Equal("kept", other.Value);
    }
}

// Job 12: the help dialog, hidden until its button's click, with the common hints and "<scene type>/hints"; job 4's UDF/XML/panels_depths.xml through PanelsDepthTool on the GUI.
public class GuiDataTests
{
    static string[] Keys(GUIManager gui)
    {
        // Passing true includes inactive widgets, so hidden hint rows are counted too.
        return gui.HelpDialog.GetComponentsInChildren<KeyHelpWidget>(true).Select(w => w.KeyNameLabel.text).ToArray();
    }

    [Fact]
    public void HelpDialogAddsTheSceneTypeHintsToTheCommonOnes()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        EngineHost.RegisterScene("Lab 08.05", () => { });
        EngineHost.RegisterScene("Demo 09.18", () => { });
        Application.LoadLevel("Lab 08.05");
        GUIManager gui = GUIManager.Instance;
        // The lab shows both Pause and Tab, while the demo shows Pause without Tab, so Tab comes
        // from the lab type's hints. Each time, the dialog stays hidden until the button is
        // clicked.
        gui.HelpButtonObject.Visible = true;
        EngineHost.Step();
        Assert.False(gui.HelpDialog.Visible);
        EngineHost.Click(gui.HelpButtonObject.gameObject);
        Assert.True(gui.HelpDialog.Visible);
        Assert.Contains("Pause", Keys(gui));
        Assert.Contains("Tab", Keys(gui));

        // The next work, loaded as the GUI loads it: its own hints, the dialog hidden until its button is clicked.
        gui.SceneLoaderGui.LoadLevel("Demo 09.18");
        EngineHost.Run(4);
        Assert.Equal("Demo 09.18", Application.loadedLevelName);
        Assert.True(gui.HelpButtonObject.Visible);
        Assert.False(gui.HelpDialog.Visible);
        EngineHost.Click(gui.HelpButtonObject.gameObject);
        Assert.True(gui.HelpDialog.Visible);
        Assert.Contains("Pause", Keys(gui));
        Assert.DoesNotContain("Tab", Keys(gui));
    }

    [Fact]
    public void PanelsDepthToolSetsTheListedPanelsDepths()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        GUIManager gui = GUIManager.Instance;
        // After one frame the tool has set SettingsPanel to depth 30 and KeyActivatorPanel to 100.
        gui.gameObject.AddComponent<PanelsDepthTool>();
        EngineHost.Step();

        UIPanel[] panels = gui.GetComponentsInChildren<UIPanel>(true);
        Assert.Equal(30, panels.Single(p => p.name == "SettingsPanel").depth);
        Assert.Equal(100, panels.Single(p => p.name == "KeyActivatorPanel").depth);
    }
}

// Job 9: the settings window's layout XML (XML/Settings/SettingsWindow) read by its parser; each section's content
// controller and each option's row handler names a type that XMLCustomizer finds.
public class SettingsWindowLayoutTests
{
    [Fact]
    public void LayoutParsesIntoSectionsWhoseControllersAndRowsResolve()
    {
        EngineHost.Reset();
        var sections = IXDETO.ThreeGenUI.SettingsWindow.XMLParser.Parse(Resources.Load<TextAsset>("XML/Settings/SettingsWindow").text);

        // Six sections, the first switched on. Each controller name must resolve in GUIManager's
        // assembly to a ContentController type, and each option handler to a ContentWindowRow
        // type. The last section holds the version row.
        Assert.Equal(6, sections.Count);
        Assert.True(sections[0].IsOn);
        Assert.All(sections, s => Assert.True(typeof(IXDETO.ThreeGenUI.SettingsWindow.ContentController).IsAssignableFrom(typeof(GUIManager).Assembly.GetType(s.ContentController))));
        Assert.All(sections.SelectMany(s => s.Options), o => Assert.True(typeof(IXDETO.ThreeGenUI.SettingsWindow.Rows.ContentWindowRow).IsAssignableFrom(typeof(GUIManager).Assembly.GetType(o.Handler))));
        Assert.Contains(sections.Last().Options, o => o.Handler.EndsWith("VersionInfoTextRow"));
    }
}
