/*
 * Builds the program's GUI widgets, settings windows, tables, menus and arrows from the prefabs
 * their own code loads, then drives them frame by frame through EngineHost and checks the result.
 * Every test starts with EngineHost.Reset; those that touch the GUI then call ForgetGui before the
 * first GUIManager.Instance access, because GUIManager and CamManager hold the built GUI and
 * camera rig in statics and would otherwise hand back an earlier test's objects. Where a build may
 * log problems, the work runs inside Logged and the captured console text must hold no "Error:",
 * "Exception:" or "Prefab" once the one known webcam message is removed. Results are read through
 * public fields, children found by hierarchy path, or reflection on private fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The prefabs that the program loads by name from Resources, built by the code that loads them.
public class GuiPrefabTests
{
    // Forgets the GUI and camera rig that an earlier test built (GUIManager and CamManager keep them in statics).
    internal static void ForgetGui()
    {
        // The AR system goes back to NotInit, and OnARSystemChange is replaced by an empty action,
        // which drops every handler that objects of an earlier test added to it.
        typeof(CamManager).GetField("arSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, CamManager.ARSystemType.NotInit);
        typeof(CamManager).GetField("OnARSystemChange", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (Action)(() => { }));
        // The stored 3D settings are cleared so that values such as Interaxial and StereoMode,
        // which the settings panel test reads and changes, don't carry over from one test to the
        // next.
        BaseSettings<Stereo3DSettings>.Instance = null;
        // Both the instance and the isInit flag are cleared together, so the next
        // GUIManager.Instance access finds neither a cached object nor a mark that one was built.
        typeof(GUIManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GUIManager).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    // Runs the action with the console captured and returns what the engine logged.
    internal static string Logged(Action action)
    {
        // The previous writer is kept and put back in the finally block, so an exception or failed
        // assert inside the action still leaves the console as it was for later tests; the
        // captured text is lost in that case because the exception passes on before the return.
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        // The result is every line written to Console.Out while the action ran, which the tests
        // search for error and exception markers.
        return log.ToString();
    }

    // Job 4: GUIManager.Instance builds the whole GUI from the "GUI" prefab, every listed component wired, and Reset reaches each Default.
    [Fact]
    public void GuiPrefabBuildsEveryComponentAndResets()
    {
        EngineHost.Reset();
        ForgetGui();
        GUIManager gui = null;
        string log = Logged(() =>
        {
            // The GUI is built inside the capture so that errors logged while instantiating the
            // prefab are caught; the three frames let the components start before their state is
            // changed.
            gui = GUIManager.Instance;
            EngineHost.Run(3);
            // The dialog, measure button and header are made visible and given content, so the
            // asserts after Reset can tell that each was put back to its default: hidden, an empty
            // content label and the button's default text.
            gui.Dialog.SetParams(new Dialog.Param { visible = true, content = "x" });
            gui.MeasureButton.SetVisible(true);
            gui.Header.SetVisible(true);
            gui.Reset();
            EngineHost.Run(2);
        });

        Assert.NotNull(gui);
        Assert.Equal("GUI", gui.name);
        // Every public instance field whose type derives from UnityEngine.Object must be set. The
        // value is cast to UnityEngine.Object before the null check so that Unity's overloaded
        // equality is used, which also reports a destroyed object as null.
        foreach (FieldInfo f in typeof(GUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
            {
                Assert.True(f.GetValue(gui) as UnityEngine.Object != null, f.Name + " is not wired");
            }
        }
        // The KeyHandler field must be the component on the GUI object itself, not one found
        // elsewhere in the scene.
        Assert.Same(gui.GetComponent<KeyHandler>(), gui.KeyHandler);
        // The "MainCamera" rig that CamManager loads carries Stereo3D and, through CreateTable, orbits the "CylTable".
        Assert.NotNull(Stereo3D.Instance);
        // Camera.main is the camera tagged "MainCamera"; the "(Clone)" suffix is the name Unity
        // gives an instantiated copy of a prefab.
        Assert.Equal("CylTableRoot(Clone)", Camera.main.GetComponent<MouseOrbitWithWheelZoom>().Target.name);
        Assert.False(gui.Dialog.IsVisible());
        Assert.Equal(string.Empty, gui.Dialog.contentLabel.text);
        Assert.False(gui.MeasureButton.IsVisible());
        Assert.Equal("ИЗМЕРИТЬ", gui.MeasureButton.GetText());
        Assert.False(gui.Header.IsVisible());
        // The one error left is VideoSettings' webcam choice, which has no device to pick on this machine.
        log = log.Replace("Error: Not in range value:  Type: System.String", "");
        Assert.False(log.Contains("Error:") || log.Contains("Exception:") || log.Contains("Prefab"), log);
    }
}

// Job 11: the GUI widgets that load their parts from GUIPrefabs and the uGUI InfoMessage prefab.
public class WidgetPrefabTests
{
    // Dialog.SetParams builds one "GUIPrefabs/DialogButton" per button, labelled, whose click runs its action.
    [Fact]
    public void DialogBuildsItsButtonsFromThePrefab()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        Dialog dialog = GUIManager.Instance.Dialog;
        int clicks = 0;
        // Two buttons are passed, so the container must end up with exactly two ClickOnObject
        // children, the first carrying the first button's label.
        dialog.SetParams(new Dialog.Param
        {
            visible = true,
            buttons = new System.Collections.Generic.List<Dialog.Button>
            {
                new Dialog.Button { name = "Да", click = () => clicks++ },
                new Dialog.Button { name = "Нет", click = () => { } }
            }
        });
        EngineHost.Step();

        ClickOnObject[] buttons = dialog.buttonsContainer.GetComponentsInChildren<ClickOnObject>();
        Assert.Equal(2, buttons.Length);
        Assert.Equal("Да", buttons[0].GetComponentInChildren<UILabel>().text);
        // OnPress with false is sent the way a released NGUI press would be; a count of exactly 1
        // shows the first button's action ran once and the second button's did nothing to it.
        buttons[0].SendMessage("OnPress", false);
        Assert.Equal(1, clicks);
        // The dialog's own close button must hide it as well, apart from the buttons given in the
        // parameters.
        dialog.closeButton.SendMessage("OnPress", false);
        Assert.False(dialog.IsVisible());
    }

    // HelpDialog fills its list with "GUIPrefabs/HelpWidgets/KeyHelpWidget" items from the common hints XML once the help button shows.
    [Fact]
    public void HelpDialogAddsAKeyHelpWidgetPerHint()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        GUIManager gui = GUIManager.Instance;
        // The help widgets are checked only after the help button has been made visible and a
        // frame has passed.
        gui.HelpButtonObject.Visible = true;
        EngineHost.Step();

        // Passing true includes inactive children, so widgets under a hidden part of the dialog
        // are counted too.
        KeyHelpWidget[] widgets = gui.HelpDialog.GetComponentsInChildren<KeyHelpWidget>(true);
        Assert.NotEmpty(widgets);
        // An empty key name label would mean a hint was read without its key.
        Assert.All(widgets, w => Assert.NotEqual(string.Empty, w.KeyNameLabel.text));
    }

    // InfoMessageTool shows the uGUI "InfoMessage" prefab with the text set on its Message.
    [Fact]
    public void InfoMessageToolShowsThePrefab()
    {
        EngineHost.Reset();
        // The returned behaviour sits on the prefab's root; the text is found by its hierarchy
        // path, so renaming a child in the prefab breaks this lookup.
        IXDETO.ThreeGenUI.InfoMessageBehaviour message = IXDETO.ThreeGenUI.InfoMessageTool.ShowSimpleInfoMessage("Привет", 1f);
        Assert.Equal("Привет", message.transform.Find("Back/FirstLine/Message").GetComponent<UnityEngine.UI.Text>().text);
    }
}

// Job 9: the uGUI settings window ("Settings/SettingsWindow" and its part prefabs), built from its XML layout.
public class SettingsWindowPrefabTests
{
    [Fact]
    public void SettingsWindowIsBuiltFromItsLayoutWithRowsAboutAndVersion()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        // The scene is registered with an empty builder, so loading it by name succeeds and
        // creates nothing; the settings window is opened only after the load.
        EngineHost.RegisterScene("Lab 08.05", () => { });
        string log = GuiPrefabTests.Logged(() =>
        {
            Application.LoadLevel("Lab 08.05");
            // ToString is called only to force the GUI to be built; its result is not used.
            GUIManager.Instance.ToString();
            IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible = true;
            EngineHost.Step();
        });

        // The tool is driven through its static Visible flag, so the window is found in the scene
        // rather than through a returned reference.
        var window = UnityEngine.Object.FindObjectOfType<IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowBehaviour>();
        var tabs = window.transform.Find("Root/Header").GetComponentsInChildren<IXDETO.ThreeGenUI.SettingsWindow.HeaderToggle>();
        Transform pages = window.transform.Find("Root/ContentHolder");
        // One header toggle per tab is expected, in this order, with one content page per tab
        // under ContentHolder; only the first page starts active.
        Assert.Equal(new[] { "Общие", "Графика", "Видео", "3D режим", "Дополненная реальность", "О программе" },
            System.Linq.Enumerable.Select(tabs, t => t.GetComponentInChildren<UnityEngine.UI.Text>().text));
        Assert.Equal(6, pages.childCount);
        Assert.True(pages.GetChild(0).gameObject.activeSelf);
        Assert.False(pages.GetChild(5).gameObject.activeSelf);
        Assert.Equal(2, pages.GetChild(0).GetComponentsInChildren<IXDETO.ThreeGenUI.SettingsWindow.Rows.ContentWindowRow>().Length);
        // The first row of the first page must carry the language label text.
        Assert.Equal("Язык", pages.GetChild(0).GetChild(0).Find("Text").GetComponent<UnityEngine.UI.Text>().text);

        // A click on the About tab shows its page: the version row and the About layout with the version.
        UnityEngine.EventSystems.ExecuteEvents.Execute(tabs[5].gameObject, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        // The frame after the click lets the tab switch pages: the first page goes inactive and
        // the last one becomes active.
        EngineHost.Step();
        Assert.False(pages.GetChild(0).gameObject.activeSelf);
        Transform about = pages.GetChild(5);
        Assert.True(about.gameObject.activeSelf);
        // The version row and the About layout must both show VersionTool's version, the row in
        // its "Text320(Clone)" child.
        Assert.Equal(IXDETO.ThreeGenUI.VersionTool.Info.Version, about.GetComponentInChildren<IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations.VersionInfoTextRow>().transform.Find("Text320(Clone)").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(IXDETO.ThreeGenUI.VersionTool.Info.Version, about.GetComponentInChildren<IXDETO.AboutWindow>().VersionLabel.text);

        // The About page's change list label opens the change log.
        UnityEngine.EventSystems.ExecuteEvents.Execute(about.GetComponentInChildren<IXDETO.AboutWindow>().transform.Find("ChangeListLabel").gameObject, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        // A click on the change list label must create a change log window whose header carries
        // the change list title.
        Assert.Equal("Список изменений", UnityEngine.Object.FindObjectOfType<ChangeLogWindowPlaceholder>().Header.text);

        // Cancel closes the window.
        UnityEngine.EventSystems.ExecuteEvents.Execute(window.transform.Find("Root/Buttons/Cancel").gameObject, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        EngineHost.Step();
        // After Cancel the static flag is off and the window comparison is true because Unity's
        // overloaded equality treats a destroyed object as null, so the window was destroyed
        // rather than just hidden.
        Assert.False(IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible);
        Assert.True(window == null);
        log = log.Replace("Error: Not in range value:  Type: System.String", "");
        Assert.False(log.Contains("Error:") || log.Contains("Exception:") || log.Contains("Prefab"), log);
    }
}

// Job 9: the change log window ("ChangeLogWindow/ChangeLog") that ChangeLogChecker shows once per new version.
public class ChangeLogPrefabTests
{
    [Fact]
    public void ChangeLogWindowShowsTheTextAndClosingSavesTheVersion()
    {
        // The three keys, such as "change_log_major_version_saved_key", are deleted so that no
        // saved version is found and the checker shows the window on its first frame.
        EngineHost.Reset();
        foreach (string part in new[] { "major", "minor", "commit" })
        {
            PlayerPrefs.DeleteKey("change_log_" + part + "_version_saved_key");
        }
        new GameObject("Checker").AddComponent<IXDETO.ThreeGenUI.ChangeLog.ChangeLogChecker>();
        EngineHost.Step();

        var window = UnityEngine.Object.FindObjectOfType<IXDETO.ThreeGenUI.ChangeLog.ChangeLogWindowBehaviour>();
        var placeholder = window.GetComponent<ChangeLogWindowPlaceholder>();
        Assert.Equal("Что нового?", placeholder.Header.text);
        // The content must be the whole ChangeLogText resource, and that text must begin with the
        // heading of version 2.4.
        Assert.Equal(Resources.Load<TextAsset>("ChangeLogWindow/ChangeLogText").text, placeholder.Content.text);
        Assert.StartsWith("Версия 2.4", placeholder.Content.text);

        UnityEngine.EventSystems.ExecuteEvents.Execute(window.transform.Find("Window/CloseButton").gameObject, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        EngineHost.Step();
        Assert.True(window == null);
        // Closing the window must record that the change log was shown, which is read back through
        // ChangeLogTools.
        Assert.True(IXDETO.ThreeGenUI.ChangeLog.ChangeLogTools.IsChangeLogShowed);
    }
}

// Job 11: the floating message ("FloatingMessage/FloatingMessage") that the FloatingMessageShow action shows; it fades and goes.
public class FloatingMessagePrefabTests
{
    [Fact]
    public void FloatingMessageIsShownThenFadesAndGoes()
    {
        EngineHost.Reset();
        // A one-state machine shows the message; with FinishOnClose set, the action sends FINISHED
        // only when the message closes, moving the machine to Done.
        var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>().Fsm;
        fsm.AddState("Show", new IXDETO.ThreeGenUI.Actions.FloatingMessageShow { Message = "Сохранено", LifeTime = 0.5f, FinishOnClose = true });
        fsm.AddTransition("Show", "FINISHED", "Done");
        fsm.AddState("Done");
        EngineHost.Step();

        var message = UnityEngine.Object.FindObjectOfType<IXDETO.ThreeGenUI.FloatingMessage.FloatingMessageBehaviour>();
        Assert.Equal("Сохранено", message.transform.Find("Back/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Show", fsm.ActiveStateName);
        // After twenty more frames the message is still fully opaque; after a hundred more it has
        // been destroyed and the state has moved on, so the close also finished the action.
        EngineHost.Run(20);
        Assert.Equal(1f, message.GetComponent<CanvasGroup>().alpha);
        EngineHost.Run(100);
        Assert.True(message == null);
        Assert.Equal("Done", fsm.ActiveStateName);
    }
}

// Job 13: TableLoader builds a table from a NewModelData XML out of "GUIPrefabs/Table", TableRow and the cell prefabs.
public class TablePrefabTests
{
    /// <summary>
    /// The model has one table button at i=0, j=0, a header row of two labels and a Void cell, and
    /// a second row of a Float input, a formula label and a list. The asserts read cells by the
    /// same i and j, so the input is cell 1,0, the label 1,1 and the list 1,2.
    /// </summary>
    const string Xml = @"<TableModel>
  <TableInfo><Coordinates x=""0"" y=""0""/>
    <Button i=""0"" j=""0"" backgroundColor=""RGBA(0.5, 0.5, 0.5, 0.3)""><DefaultValue id=""b"">Проверить</DefaultValue><Actions/></Button>
  </TableInfo>
  <Row id=""0"">
    <Label i=""0"" j=""0"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""h0"">g, м/с²</DefaultValue></Label>
    <Label i=""0"" j=""1"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""h1"">2g</DefaultValue></Label>
    <Void i=""0"" j=""2"" backgroundColor=""Red""/>
  </Row>
  <Row id=""1"">
    <Input i=""1"" j=""0"" inputType=""Float"" backgroundColor=""RGBA(1, 1, 1, 1)"" errorBackgroundColor=""RGBA(1, 0, 0, 1)"" autoCheck=""True"" autoCheckBackgroundChange=""True"">
      <InitValue id=""i"">0</InitValue><StandartValue id=""s"">9.8</StandartValue><DeviationValue id=""d"">0.1</DeviationValue><DeltaChangeValue id=""c"">0.1</DeltaChangeValue>
    </Input>
    <Label i=""1"" j=""1"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""f""></DefaultValue></Label>
    <List i=""1"" j=""2"" backgroundColor=""RGBA(1, 1, 1, 1)"" errorBackgroundColor=""RGBA(1, 0, 0, 1)"" autoCheck=""True"" autoCheckBackgroundChange=""False"">
      <InitValue id=""li"">свинец</InitValue><StandartValue id=""ls"">медь</StandartValue><WrongValue id=""lw"">свинец</WrongValue>
    </List>
  </Row>
</TableModel>";

    [Fact]
    public void TableLoaderBuildsRowsCellsAndButtonsFromTheXml()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        GUIManager gui = GUIManager.Instance;
        EngineHost.Step();

        // The loaded table is placed under the loader's TablesPanel and stays hidden until
        // SetVisible is called.
        GameObject tableObject = gui.TableLoader.LoadTable(new TextAsset(Xml));
        Table table = tableObject.GetComponent<Table>();
        Assert.False(table.IsVisible());
        table.ShowAllTable();
        table.SetVisible(true);
        // The formula doubles cell 1,0 into cell 1,1; for example an input of 9.8 gives 9.8 * 2 =
        // 19.6.
        table.SetFormulaToCellByCoord("{1,0}*2", 1, 1);
        EngineHost.Run(2);

        Assert.Same(gui.TableLoader.TablesPanel.transform, tableObject.transform.parent);
        Assert.Equal(2, table.rowContainer.GetComponentsInChildren<TableRow>().Length);
        Assert.True(table.buttonFirst.activeSelf);
        Assert.False(table.buttonSecond.activeSelf);
        Assert.Equal("Проверить", table.GetButtonName(Table.Buttons.First));
        Assert.Equal("g, м/с²", table.GetValueFromCellByCoord(0, 0));
        // The input's InitValue of 0 is shown as "0.0" because the cell takes Float input.
        Assert.Equal("0.0", table.GetValueFromCellByCoord(1, 0));

        // The label's formula follows the input through the cell -> row -> rows -> centre -> table chain of the prefabs.
        Assert.True(table.SetValueToCellByCoord("9.8", 1, 0));
        Assert.Equal("19.6", table.GetValueFromCellByCoord(1, 1));
        // The input now holds 9.8, which is its StandartValue and within the DeviationValue of
        // 0.1, so the cell checks as right.
        Assert.True(table.CheckCell(1, 0));
        Assert.Equal("свинец", table.GetValueFromCellByCoord(1, 2));
        // The list's model turns off the background change, so the wrong first value leaves it as it was.
        Assert.Equal(Color.white, tableObject.GetComponentInChildren<TableList>().back.color);
        // One wrong value is left: the list still holds its WrongValue, while the input is right.
        Assert.Equal(1, table.GetWrongValues());
        // Filling the right values puts the list's StandartValue into it, which leaves no wrong
        // value.
        table.FillAllRightValues();
        Assert.Equal("медь", table.GetValueFromCellByCoord(1, 2));
        Assert.Equal(0, table.GetWrongValues());

        // Default removes the loaded tables; the object is destroyed by the next frame, so the
        // comparison with null is true.
        gui.TableLoader.Default();
        EngineHost.Step();
        Assert.True(tableObject == null);
    }
}

// Job 12: the NGUI settings panel builds its tabs' controls from GUIPrefabs/DropChoicer, DropChoicerButton, CheckButton and Slider.
public class SettingsPanelPrefabTests
{
    [Fact]
    public void SettingsPanelShowsItsTabsBuiltFromTheControlPrefabs()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        SettingsPanel panel = null;
        string log = GuiPrefabTests.Logged(() =>
        {
            panel = GUIManager.Instance.SettingsPanel;
            EngineHost.Step();
            panel.Visible = true;
            EngineHost.Run(2);
        });

        Assert.True(panel.Visible);
        Assert.True(panel.commonSettingsContent.activeSelf);
        Assert.False(panel.soundSettingsContent.activeSelf);
        CommonSettingsPanel common = panel.commonSettingsContent.GetComponent<CommonSettingsPanel>();
        // Each control must sit under its own named panel in the common tab, which is how the tab
        // lays out the prefabs it builds.
        Assert.Equal("0_ThemesPanel", common.themeChoicer.transform.parent.name);
        Assert.Equal("3_CalculateScoresPanel", common.calculateScoreCheck.transform.parent.name);

        // The 3D tab: a drop-down of the stereo modes and a slider placed at the stored interaxial value.
        EngineHost.Click(panel.tabButtons.transform.Find("5_3DModeButton").gameObject);
        EngineHost.Run(2);
        Assert.True(panel.modeSettingsContent.activeSelf);
        Assert.False(panel.commonSettingsContent.activeSelf);
        ModeSettingsPanel mode = panel.modeSettingsContent.GetComponent<ModeSettingsPanel>();
        DropChoicer modes = mode.modeTypeChoicer;
        DropChoicerButton[] choices = modes.buttonContainer.GetComponentsInChildren<DropChoicerButton>(true);
        Assert.Equal(System.Enum.GetValues(typeof(Stereo3D.StereoMode)).Length, choices.Length);
        Assert.Equal(Stereo3D.Instance.stereoMode.LocalizedName(), modes.textLabel.text);
        var interaxial = BaseSettings<Stereo3DSettings>.Instance.Interaxial;
        // The slider position is the stored value's fraction of its range, for example Min 0, Max
        // 0.1 and Value 0.05 give 0.5.
        float position = (interaxial.Value - interaxial.Min) / (interaxial.Max - interaxial.Min);
        Assert.Equal(position, mode.widthSlider.sliderButton.Position, 3);
        // The fill width is the whole number part of 200 times the position, so a position of 0.5
        // gives 100 and 0.333 gives 66.
        Assert.Equal((int)(200 * position), mode.widthSlider.sliderButton.fillLine.width);
        // Opening a tab and reading its controls must not count as a change.
        Assert.False(panel.PanelsIsChanged());

        // Opening the list and picking another mode stores it and marks the tab changed.
        EngineHost.Click(modes.gameObject);
        Assert.True(modes.buttonContainer.activeSelf);
        // The Anaglyph choice is found by its localized name; if no button carries it, Find
        // returns null and the click below throws.
        DropChoicerButton other = System.Array.Find(choices, b => b.Value == Stereo3D.StereoMode.Anaglyph.LocalizedName());
        EngineHost.Click(other.gameObject);
        Assert.False(modes.buttonContainer.activeSelf);
        Assert.Equal(other.Value, modes.textLabel.text);
        // Picking a choice closes the list, shows the choice in the label and stores the mode in
        // the 3D settings instance at once.
        Assert.Equal(Stereo3D.StereoMode.Anaglyph, BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value);
        Assert.True(panel.PanelsIsChanged());

        log = log.Replace("Error: Not in range value:  Type: System.String", "");
        Assert.False(log.Contains("Error:") || log.Contains("Exception:") || log.Contains("Prefab"), log);
    }
}

// Job 6: the main menu lists the sections and works of scenes.dat with GUIPrefabs/MainMenuSectionButton and MainMenuListButton.
public class MainMenuPrefabTests
{
    [Fact]
    public void MainMenuShowsSectionsAndTheWorksOfTheChosenOne()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        // Both scene names are registered with empty builders so that loading either by name
        // succeeds without creating anything.
        EngineHost.RegisterScene("SplashScreenScene", () => { });
        EngineHost.RegisterScene("MainScene", () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        MainMenu menu = GUIManager.Instance.MainMenu;
        menu.Visibility = true;
        EngineHost.Run(3);

        // The section buttons must match the sections read from the menu data, in the same order,
        // and the first section is chosen when the menu opens.
        IXDETO.MainMenu.LegacySection[] sections = MainMenuInfoContainer.GetSectionInfo();
        MainMenuSectionButton[] sectionButtons = menu.SectionList.GetComponentsInChildren<MainMenuSectionButton>();
        Assert.Equal(sections.Select(s => s.Name), sectionButtons.Select(b => b.label.text));
        Assert.Equal(sections[0].Name, menu.SectionNameLabel.text);
        AssertListsWorksOf(menu, sections[0].Id);

        EngineHost.Click(sectionButtons[1].gameObject);
        EngineHost.Run(2);
        Assert.Equal(sections[1].Name, menu.SectionNameLabel.text);
        // The chosen section's label turns black while the one before it goes back to white.
        Assert.Equal(Color.black, sectionButtons[1].label.color);
        Assert.Equal(Color.white, sectionButtons[0].label.color);
        AssertListsWorksOf(menu, sections[1].Id);
    }

    /// <summary>
    /// Checks that the work list holds one button per work of the given section and that each
    /// button's label ends with some work's name, which allows text before the name.
    /// </summary>
    static void AssertListsWorksOf(MainMenu menu, int sectionId)
    {
        var works = MainMenuInfoContainer.GetWorkInfo(new MainMenuQueryCondition { SectionID = sectionId });
        MainMenuListButton[] listed = menu.WorkList.GetComponentsInChildren<MainMenuListButton>();
        // A section with no works would make the count comparison pass on two empty lists, so the
        // works must not be empty.
        Assert.NotEmpty(works);
        Assert.Equal(works.Length, listed.Length);
        Assert.All(listed, b => Assert.Contains(works, w => b.Label.text.EndsWith(w.Name)));
    }
}

// Job 40: LIODrawNormal's "Arrow_1side" normal arrow, shown along the normal where a ray hits and hidden when it leaves.
public class NormalArrowPrefabTests
{
    [Fact]
    public void RayHitShowsTheNormalArrowAtTheHitPoint()
    {
        EngineHost.Reset();
        // The light goes along +x towards a box 1 unit deep centred at x 5, so the ray meets its
        // near face at x 4.5; the normal arrow must start there and end at x 5.5.
        var source = new GameObject("LightSource").AddComponent<LightSource>();
        source.Direction = new Vector3(1f, 0f, 0f);
        source.WaveLenghts = new[] { 570f };
        var glass = new GameObject("Glass");
        glass.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 2f);
        glass.AddComponent<LightInteractObject>();
        glass.AddComponent<LIODrawNormal>();
        glass.transform.position = new Vector3(5f, 0f, 0f);

        EngineHost.Run(3);
        var arrow = UnityEngine.Object.FindObjectOfType<ArrowSetPosition>();
        Assert.InRange(Vector3.Distance(new Vector3(4.5f, 0f, 0f), arrow.StartPos.position), 0f, 1e-4f);
        Assert.InRange(Vector3.Distance(new Vector3(5.5f, 0f, 0f), arrow.EndPos.position), 0f, 1e-4f);

        // The box is 2 units high, so raised by 10 it no longer crosses the ray at y 0, and the
        // arrow must be hidden.
        glass.transform.position = new Vector3(5f, 10f, 0f);
        EngineHost.Run(2);
        Assert.False(arrow.gameObject.activeSelf);
    }
}

// Job 11: the GUI prefab joins its NGUI buttons to their handlers (UIButtonMessage), so a click reaches each handler once.
public class GuiButtonWiringTests
{
    [Fact]
    public void ClickedButtonsReachTheirHandlers()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        GUIManager gui = GUIManager.Instance;
        EngineHost.Run(3);

        int graphClicks = 0;
        // A count of exactly 1 shows the click reaches the handler once; a button joined to its
        // handler twice would count 2.
        gui.GraphButtonObject.ClickOn += () => graphClicks++;
        EngineHost.Click(gui.GraphButtonObject.gameObject);
        Assert.Equal(1, graphClicks);

        int previousClicks = 0;
        // The demo buttons are activated and given a frame before the click, and the previous
        // button's action must run once.
        gui.DemoButtons.PreviousButtonAction = () => previousClicks++;
        gui.DemoButtons.gameObject.SetActive(true);
        EngineHost.Step();
        EngineHost.Click(gui.DemoButtons.PreviousButton);
        Assert.Equal(1, previousClicks);

        KeyActivator activator = gui.KeyActivator;
        // Every key field is filled with "1", which the activator rejects, so its message label
        // and icon must show the error.
        foreach (UIInput input in activator.KeyInputs)
        {
            input.value = "1";
        }
        EngineHost.Click(activator.OkButton.gameObject);
        Assert.Equal("Неверный ключ!", activator.MessageLabel.text);
        Assert.Equal(KeyActivator.ErrorIcon, activator.MessageIcon.spriteName);
    }
}
