/*
 * Exercises the program's GUI through a headless engine host that registers stub scenes, steps
 * frames, moves the mouse, presses keys and clicks objects. Most tests begin with Ui.StartIn to
 * get a freshly built GUIManager. They then attach PlayMaker FSMs whose actions drive menus,
 * loaders and widgets, or add bare components by hand, and assert on what is visible after a set
 * number of frames. Static state links the tests: host paths,
 * BaseSettings<InterfaceSettings>.Instance and CamManager.ARActive. Tests that change it reset or
 * restore it. FSM states and transitions are added before the first Step, and the Run counts give
 * scene loads and timed effects enough frames to finish.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Assets.PRO3.Scripts.FsmActions;
using HutongGames.PlayMaker;
using IXDETO.ThreeGenUI;
using IXDETO.ThreeGenUI.Actions;
using IXDETO.ThreeGenUI.MenuButton;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Jobs06_12
{
    /// <summary>
    /// Shared helpers for the fixtures below.
    /// </summary>
    static class Ui
    {
        // Clicks a uGUI control as the event system does.
        internal static void Click(GameObject go)
        {
            // ExecuteEvents.Execute calls the click handlers on go itself and nothing else; the
            // tests that use this create an EventSystem first so that EventSystem.current is set.
            ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        // A scene's object with a GUIManager built; the scenes are registered in build order (the splash first, MainScene is level 1).
        internal static GUIManager StartIn(string scene, params string[] others)
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // The splash and MainScene get empty builders, so loading them creates no "In ..."
            // marker object.
            EngineHost.RegisterScene("SplashScreenScene", () => { });
            EngineHost.RegisterScene("MainScene", () => { });
            // The extra scenes are registered before the requested one, so it gets the last build
            // index; StartIn("Lab 07.03", "TutorialScene") gives TutorialScene index 2 and Lab
            // 07.03 index 3.
            foreach (string name in others.Concat(new[] { scene }))
            {
                // Each builder leaves a GameObject named "In <scene>", which the tests look up
                // with GameObject.Find to prove a scene was really built.
                EngineHost.RegisterScene(name, () => new GameObject("In " + name));
            }
            // The level is loaded before GUIManager.Instance is read, and the single Step lets
            // both the load and the GUI's startup run before the caller asserts.
            Application.LoadLevel(scene);
            GUIManager gui = GUIManager.Instance;
            EngineHost.Step();
            return gui;
        }
    }

    // Job 6: the main menu shown by its action in MainScene lists the works of the chosen section, class (the item under
    // the mouse lit) and type, searches by the typed name, and launches the clicked work through the scene loader.
    public class MainMenuTests
    {
        /// <summary>
        /// Returns the labels of all work buttons, sorted so that the comparisons do not depend on
        /// the order in which the list creates them.
        /// </summary>
        static string[] Works(MainMenu menu)
        {
            return menu.WorkList.GetComponentsInChildren<MainMenuListButton>().Select(b => b.Label.text).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void MenuFiltersSearchesAndLaunchesAWork()
        {
            // These are the scene names registered as the grade 8 works. They are already in
            // sorted order, so they can be compared element by element with Works().
            var grade8Labs = new[] { "Lab 08.05", "Lab 08.06", "Lab 08.07", "Lab 08.08", "Lab 08.09", "Lab 08.21", "Lab 08.22", "Lab 08.23" };
            GUIManager gui = Ui.StartIn("MainScene", grade8Labs);
            // ARActive is static and HudTests switches it on and off, so it is cleared before the
            // menu is built.
            CamManager.ARActive = false;
            var fsm = new GameObject("MainFSM").AddComponent<PlayMakerFSM>().Fsm;
            // The first state added is the one the FSM enters; its action shows the main menu, and
            // Run(3) gives it time to appear.
            fsm.AddState("Show", new MainMenuActions { SEQUENCE = "0", visible = true });
            EngineHost.Run(3);
            MainMenu menu = gui.MainMenu;
            Assert.True(menu.Visibility);

            // Single fails the test if section 4 is missing or duplicated.
            MainMenuSectionButton section = menu.SectionList.GetComponentsInChildren<MainMenuSectionButton>().Single(b => b.section.Id == 4);
            // Passing true includes inactive buttons; the drop list is still closed at this point.
            MainMenuDropButton grade8 = menu.ClassChoicer.GetComponentsInChildren<MainMenuDropButton>(true).Single(b => b.buttonValue == "8 класс");
            EngineHost.Click(section.gameObject);
            // The first click opens the class drop list. The mouse is then placed over the grade 8
            // item at its screen point from the GUI camera, and one Step lets the hover colours
            // apply.
            EngineHost.Click(menu.ClassChoicer.gameObject);
            EngineHost.SetMousePosition(gui.GUICamera.WorldToScreenPoint(grade8.transform.position));
            EngineHost.Step();
            Assert.Equal(new[] { grade8.HOVER_COLOR, grade8.HOVER_SHADOW_COLOR }, new[] { grade8.label.color, grade8.label.effectColor });
            EngineHost.Click(grade8.gameObject);
            // The type choicer's lab label picks the lab type, completing the section, class and
            // type filter.
            EngineHost.Click(menu.TypeChoicer.labLabel.gameObject);
            EngineHost.Run(3);
            Assert.Equal(section.section.Name, menu.SectionNameLabel.text);
            Assert.Equal("8 класс", menu.ClassChoicer.GetValue());
            // A debug build labels each work with its scene name first.
            Assert.Equal(grade8Labs, Works(menu).Select(t => t.Substring(0, 9)));

            // Three letters start a search over every work, shown as a "search results" section on top.
            EngineHost.Click(menu.SearchInput.gameObject);
            // Seven letters typed, more than the three the search needs, yield exactly three
            // matching works.
            EngineHost.TypeText("маятник");
            EngineHost.Run(3);
            Assert.Equal("Результаты поиска", menu.SectionList.transform.GetChild(0).GetComponent<MainMenuSectionButton>().label.text);
            Assert.Equal(3, Works(menu).Length);
            // Setting the value directly to two letters, below the threshold, ends the search: no
            // section with Id 999 remains, and the list falls back to the eight filtered works.
            menu.SearchInput.value = "ма";
            EngineHost.Run(3);
            Assert.DoesNotContain(menu.SectionList.GetComponentsInChildren<MainMenuSectionButton>(), b => b.section.Id == 999);
            Assert.Equal(grade8Labs.Length, Works(menu).Length);

            // Contains is used because a debug label carries more text after the scene name.
            MainMenuListButton work = menu.WorkList.GetComponentsInChildren<MainMenuListButton>().First(b => b.Label.text.Contains("Lab 08.07"));
            EngineHost.Click(work.gameObject);
            // Four frames let the loader finish. The scene name and its "In" marker show the load
            // happened, and the menu hides itself.
            EngineHost.Run(4);
            Assert.Equal("Lab 08.07", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("In Lab 08.07"));
            Assert.False(menu.Visibility);
        }
    }

    // Job 7: scene loading through LoaderActions in an FSM, the ThreeGenUI menu's restart, theme, tutorial and exit
    // entries, and SceneLoaderGUI in bundle mode.
    public class SceneLoadingTests
    {
        /// <summary>
        /// Builds a bare ThreeGenUI menu entry, with the CanvasGroup and Button added before T.
        /// DontDestroyOnLoad keeps these references alive across the restart, tutorial and theme
        /// loads that follow.
        /// </summary>
        static T MenuEntry<T>() where T : BaseDropButton
        {
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<CanvasGroup>();
            go.AddComponent<UnityEngine.UI.Button>();
            go.AddComponent<T>();
            UnityEngine.Object.DontDestroyOnLoad(go);
            return go.GetComponent<T>();
        }

        [Fact]
        public void LoaderActionAndMenuEntriesLoadTheirScenes()
        {
            // TutorialScene is registered as an extra scene so that both the loader action and the
            // tutorial entry can load it.
            GUIManager gui = Ui.StartIn("Lab 07.03", "TutorialScene");
            // Ui.Click needs EventSystem.current, which this creates.
            new GameObject("EventSystem").AddComponent<EventSystem>();

            var fsm = new GameObject("Loader").AddComponent<PlayMakerFSM>().Fsm;
            // The loader state loads TutorialScene and then reports FINISHED to move to Done;
            // after four frames the loader must no longer report IsLoading.
            fsm.AddState("Load", new LoaderActions { SEQUENCE = "0", SceneToLoad = "TutorialScene" });
            fsm.AddState("Done");
            fsm.AddTransition("Load", "FINISHED", "Done");
            EngineHost.Run(4);
            Assert.Equal("TutorialScene", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("In TutorialScene"));
            Assert.False(gui.SceneLoaderGui.IsLoading);

            // The lab is loaded again before the entries are created, so that their first state is
            // taken inside a work, where restart and theme are both enabled.
            Application.LoadLevel("Lab 07.03");
            var restart = MenuEntry<RestartButton>();
            var theme = MenuEntry<ThemeButton>();
            var exit = MenuEntry<ExitButton>();
            var tutorial = MenuEntry<TutorialButton>();
            EngineHost.Step();
            Assert.True(restart.EnableButton);
            Assert.True(theme.EnableButton);

            // Restart reloads the running work: its scene objects are built afresh.
            GameObject before = GameObject.Find("In Lab 07.03");
            Ui.Click(restart.gameObject);
            EngineHost.Run(4);
            Assert.Equal("Lab 07.03", Application.loadedLevelName);
            // A destroyed Unity object compares equal to null only through UnityEngine.Object's ==
            // operator, so that operator is used here instead of Assert.Null, which checks the
            // reference.
            Assert.True(before == null);
            Assert.NotNull(GameObject.Find("In Lab 07.03"));

            Ui.Click(tutorial.gameObject);
            EngineHost.Run(4);
            Assert.Equal("TutorialScene", Application.loadedLevelName);

            // The theme entry leaves a work for the main menu, where restarting makes no sense.
            Ui.Click(theme.gameObject);
            EngineHost.Run(4);
            Assert.Equal("MainScene", Application.loadedLevelName);
            // The entry is switched off and on so that its state is taken again now that MainScene
            // is loaded.
            restart.gameObject.SetActive(false);
            restart.gameObject.SetActive(true);
            Assert.False(restart.EnableButton);
            Assert.False(restart.GetComponent<CanvasGroup>().interactable);

            // In the main scene it shows the main menu, and is disabled while the menu is up.
            Ui.Click(theme.gameObject);
            Assert.True(gui.MainMenu.Visibility);
            Assert.False(theme.EnableButton);

            Ui.Click(exit.gameObject);
            // The host records the quit request instead of ending the process.
            Assert.True(EngineHost.QuitRequested);
        }

        // With bundle mode on in UDF/bundleinfo.txt, a work's scene comes from the bundle server
        // (Bundles/<version>/<platform>/<lower-case scene name>), and a scene missing from the manifest is refused.
        [Fact]
        public void BundleModeDownloadsTheSceneBundleFirst()
        {
            // The host's static paths are saved here so that the finally block can restore them
            // for later tests.
            string oldStreaming = EngineHost.StreamingAssetsPath;
            string oldServer = EngineHost.WebServerUrl;
            // A Guid keeps the streaming folder unique, so leftovers from another run cannot
            // affect this one.
            string streaming = Path.Combine(Path.GetTempPath(), "J1-streaming-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(streaming, "UDF/Bundles"));
            File.WriteAllText(Path.Combine(streaming, "UDF/bundleinfo.txt"), "true" + Environment.NewLine + "2.4\t");
            // The manifest lists only "lab 08.05", in lower case, which is why 08.06 is refused.
            File.WriteAllText(Path.Combine(streaming, "UDF/Bundles/RootManifest"), "lab 08.05\n");
            var requests = new System.Collections.Concurrent.ConcurrentQueue<string>();
            var listener = new HttpListener();
            int port = 0;
            // Ports 18461 to 18499 are tried in turn. A Start that throws HttpListenerException
            // moves on to the next port, and the loop stops as soon as one listener is running.
            for (int p = 18461; p < 18500 && !listener.IsListening; p++)
            {
                try
                {
                    listener = new HttpListener();
                    listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
                    listener.Start();
                    port = p;
                }
                catch (HttpListenerException)
                {
                }
            }
            // Every request is answered with the same small body, and its raw URL is recorded. The
            // ConcurrentQueue is needed because it is filled on this thread and read on the test
            // thread. Once listener.Stop runs in finally, GetContext throws; the catch ends the
            // thread, and IsBackground keeps it from holding the process open.
            var serving = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        requests.Enqueue(context.Request.RawUrl);
                        byte[] body = System.Text.Encoding.UTF8.GetBytes("scene bundle");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true };
            serving.Start();
            try
            {
                EngineHost.StreamingAssetsPath = streaming;
                EngineHost.WebServerUrl = "http://127.0.0.1:" + port;
                GUIManager gui = Ui.StartIn("MainScene", "Lab 08.05", "Lab 08.06");
                SceneLoaderGUI loader = gui.SceneLoaderGui;

                // The refused scene is not loaded, so the host stays in MainScene and an info
                // message names the scene.
                loader.LoadLevel("Lab 08.06");
                EngineHost.Run(3);
                Assert.Equal("MainScene", Application.loadedLevelName);
                Assert.Contains(UnityEngine.Object.FindObjectsOfType<InfoMessageBehaviour>(),
                    m => m.transform.Find("Back/FirstLine/Message").GetComponent<Text>().text == "scene Lab 08.06 not included in bundles");

                loader.LoadLevel("Lab 08.05");
                EngineHost.Run(4);
                Assert.Equal("Lab 08.05", Application.loadedLevelName);
                // Exactly one request was made, for 08.05, so the refusal of 08.06 happened before
                // any download. RawUrl keeps the percent-encoding, so the space in "lab 08.05"
                // appears as %20.
                Assert.Equal(new[] { "/Bundles/2.4/" + OtherUtils.RuntimePlatformToBuildTarget(Application.platform) + "/lab%2008.05" }, requests.ToArray());
                Assert.Equal("Загрузка... 100%", loader.PercentageLabel.text);
            }
            finally
            {
                EngineHost.StreamingAssetsPath = oldStreaming;
                EngineHost.WebServerUrl = oldServer;
                // Stopping the listener also ends the serving thread, and the temporary folder is
                // then removed with its contents.
                listener.Stop();
                Directory.Delete(streaming, true);
            }
        }
    }

    // Job 8: the NGUI settings panel edits a setting through its tab's control; Apply writes the setting's JSON under
    // persistentDataPath/Settings, Cancel reloads it from there, and with no file the defaults come back.
    public class SettingsPanelTests
    {
        [Fact]
        public void ApplySavesTheJsonAndCancelRestoresIt()
        {
            string oldPersistent = EngineHost.PersistentDataPath;
            // A fresh temporary folder means no Settings/InterfaceSettings.json exists yet, so the
            // settings start from their defaults.
            EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "J1-persistent-" + Guid.NewGuid().ToString("N"));
            try
            {
                BaseSettings<InterfaceSettings>.Instance = null;
                GUIManager gui = Ui.StartIn("Lab 08.05");
                SettingsPanel panel = gui.SettingsPanel;
                panel.Visible = true;
                // Two frames let the panel open on its common tab.
                EngineHost.Run(2);
                var common = panel.commonSettingsContent.GetComponent<CommonSettingsPanel>();
                Assert.True(panel.commonSettingsContent.activeSelf);
                Assert.False(panel.graphicSettingsContent.activeSelf);
                // The default for ShowDemoControls is true.
                Assert.True(common.showDemoControlsCheck.Value);

                // The click flips the checkbox, and one Step carries the change into the live
                // setting; the panel then reports unsaved changes until Apply.
                EngineHost.Click(common.showDemoControlsCheck.gameObject);
                EngineHost.Step();
                Assert.False(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
                Assert.True(panel.PanelsIsChanged());
                EngineHost.Click(panel.transform.Find("ApplyButton").gameObject);
                Assert.False(panel.PanelsIsChanged());
                // The file holds the setting as an object with a Value field, here
                // {"ShowDemoControls":{"Value":false}} after the change.
                string file = Path.Combine(EngineHost.PersistentDataPath, "Settings", "InterfaceSettings.json");
                var json = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
                Assert.False((bool)json["ShowDemoControls"]["Value"]);

                // An edit that is cancelled goes back to the saved value, in the setting and on the control.
                EngineHost.Click(common.showDemoControlsCheck.gameObject);
                EngineHost.Step();
                Assert.True(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
                EngineHost.Click(panel.transform.Find("CancelButton").gameObject);
                Assert.False(panel.Visible);
                Assert.False(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
                panel.Visible = true;
                Assert.False(common.showDemoControlsCheck.Value);

                // Another tab shows its own page.
                EngineHost.Click(panel.tabButtons.transform.Find("3_SoundButton").gameObject);
                Assert.False(panel.commonSettingsContent.activeSelf);
                Assert.True(panel.soundSettingsContent.activeSelf);

                // A fresh start reads the file; with the file gone, the settings fall back to their defaults.
                BaseSettings<InterfaceSettings>.Instance = null;
                BaseSettings<InterfaceSettings>.Instance.Load();
                Assert.False(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
                File.Delete(file);
                BaseSettings<InterfaceSettings>.Instance.Load();
                Assert.True(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
            }
            finally
            {
                // The folder is removed if it exists and the instance is cleared, so later tests
                // start from defaults.
                if (Directory.Exists(EngineHost.PersistentDataPath))
                {
                    Directory.Delete(EngineHost.PersistentDataPath, true);
                }
                EngineHost.PersistentDataPath = oldPersistent;
                BaseSettings<InterfaceSettings>.Instance = null;
            }
        }
    }

    // Job 9: the menu's settings entry opens the uGUI settings window built from its XML layout; a row's control edits
    // its setting, the About section shows the version, and OK closes (destroys) the window.
    public class SettingsWindowTests
    {
        [Fact]
        public void SettingsEntryOpensTheWindowWhoseRowsEditSettings()
        {
            GUIManager gui = Ui.StartIn("Lab 08.05");
            new GameObject("EventSystem").AddComponent<EventSystem>();
            BaseSettings<InterfaceSettings>.Instance = null;
            var entry = new GameObject("SettingsButton");
            entry.AddComponent<CanvasGroup>();
            entry.AddComponent<UnityEngine.UI.Button>();
            entry.AddComponent<SettingsButton>();
            // The click on the entry opens the window, and one Step lets it be built from its
            // layout.
            Ui.Click(entry);
            EngineHost.Step();

            Assert.True(IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible);
            var window = UnityEngine.Object.FindObjectOfType<IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowBehaviour>();
            // Passing true counts inactive headers as well. Only one ContentController is active,
            // and some Text, active or not, carries the version string.
            Assert.Equal(6, window.GetComponentsInChildren<IXDETO.ThreeGenUI.SettingsWindow.HeaderToggle>(true).Length);
            Assert.Single(window.GetComponentsInChildren<IXDETO.ThreeGenUI.SettingsWindow.ContentController>());
            Assert.Contains(window.GetComponentsInChildren<Text>(true), t => t.text == VersionTool.Info.Version);

            // The row is searched including inactive objects, because it may sit in a section that
            // is not shown.
            var row = window.GetComponentInChildren<IXDETO.ThreeGenUI.SettingsWindow.Rows.Implementations.ShowDemonstrationControlToggleRow>(true);
            Assert.True(row.Toggle.isOn);
            Ui.Click(row.Toggle.gameObject);
            Assert.False(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);

            // OK is called directly on the window. Unity's Destroy takes effect at the end of a
            // frame, which is why a Step comes before window == null is checked.
            window.ClickOnOK();
            EngineHost.Step();
            Assert.False(IXDETO.ThreeGenUI.SettingsWindow.SettingsWindowTool.Visible);
            Assert.True(window == null);
            // OK saved the general section, so the next start reads the changed value.
            BaseSettings<InterfaceSettings>.Instance = null;
            BaseSettings<InterfaceSettings>.Instance.Load();
            Assert.False(BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value);
            // The saved file and the cached instance are cleared so that later tests start from
            // defaults.
            File.Delete(Path.Combine(EngineHost.PersistentDataPath, "Settings", "InterfaceSettings.json"));
            BaseSettings<InterfaceSettings>.Instance = null;
        }
    }

    // Job 10: the HUD. The stereo mode list sets the 3D mode (icon, notice, the stereo cursor that follows the mouse),
    // and the marker indicator switches a work that supports both modes between normal and AR.
    public class HudTests
    {
        [Fact]
        public void ModeListSetsStereoModeAndMarkerIndicatorSwitchesAr()
        {
            EngineHost.Reset();
            // Picks the first lab scene in the descriptions that supports both normal and AR mode;
            // its normalized name is registered and loaded as the work.
            string work = ScenesDescriptions.ScenesInfo.First(w => w.IsSupportBothMode && w.Type == MetaInfo.SceneType.Lab).NormalizedSceneName;
            GUIManager gui = Ui.StartIn(work);
            CamManager.ARActive = false;
            // A stereo cursor is built by hand under the root panel. Its texture stays disabled
            // while no stereo mode is set.
            var cursor = new GameObject("StereoCursor");
            cursor.transform.parent = gui.RootPanel.transform;
            cursor.AddComponent<UITexture>();
            cursor.AddComponent<UIAnchor>();
            cursor.AddComponent<IXDETO.NGUICursor>();
            EngineHost.Run(2);
            ModeOptionList modes = gui.ModeOptionList;
            Assert.False(cursor.GetComponent<UITexture>().enabled);

            // Clicking the current icon opens the mode list. Choosing anaglyph closes the list,
            // sets the mode, and changes the icon sprite and the notice.
            EngineHost.Click(modes.CurrentIcon.gameObject);
            Assert.True(modes.ButtonList.gameObject.activeSelf);
            EngineHost.Click(modes.ButtonList.transform.Find("AnagliphModeButton").gameObject);
            Assert.False(modes.ButtonList.gameObject.activeSelf);
            Assert.Equal(Stereo3D.StereoMode.Anaglyph, Stereo3D.Instance.stereoMode);
            Assert.Equal("3d_list_anaglif_icon", modes.CurrentIcon.spriteName);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<InfoMessageBehaviour>(),
                m => m.transform.Find("Back/FirstLine/Message").GetComponent<Text>().text == "Выбран анаглифный режим");
            // The mouse sits 40 px right of and 10 px below the screen centre, so the cursor's
            // anchor offset becomes (40, -10), its position relative to the centre.
            EngineHost.SetMousePosition(new Vector3(Screen.width / 2f + 40, Screen.height / 2f - 10));
            EngineHost.Step();
            Assert.True(cursor.GetComponent<UITexture>().enabled);
            Assert.Equal(new Vector2(40, -10), cursor.GetComponent<UIAnchor>().pixelOffset);

            EngineHost.Click(modes.CurrentIcon.gameObject);
            // Choosing Off hides both the current icon and the stereo cursor.
            EngineHost.Click(modes.ButtonList.transform.Find("OffModeButton").gameObject);
            EngineHost.Step();
            Assert.False(modes.CurrentIcon.gameObject.activeSelf);
            Assert.False(cursor.GetComponent<UITexture>().enabled);

            // A click on the marker indicator turns AR on for this work; the indicator shows it and rests 1.5 s.
            IXDETO.MarkerIndicator markers = gui.MarkerIndicator;
            Assert.Equal("ar_mode_off", markers.Sprite.spriteName);
            // Turning AR on also stores UseAR in the AR settings and disables the sprite's
            // collider, so the indicator ignores clicks while it rests.
            EngineHost.Click(markers.gameObject);
            Assert.True(CamManager.ARActive);
            Assert.True(BaseSettings<ARSettings>.Instance.UseAR.Value);
            Assert.StartsWith("non_classic_marker_", markers.Sprite.spriteName);
            Assert.False(markers.Sprite.GetComponent<BoxCollider>().enabled);
            // 100 frames at 1/60 s make about 1.67 s, past the 1.5 s rest, so the collider is
            // enabled again.
            EngineHost.Run(100, 1 / 60f);
            Assert.True(markers.Sprite.GetComponent<BoxCollider>().enabled);
            EngineHost.Click(markers.gameObject);
            Assert.False(CamManager.ARActive);
            Assert.Equal("ar_mode_off", markers.Sprite.spriteName);
        }
    }

    // Job 11: a lab's FSM drives the GUI widgets through their actions: header, dialog with a button event, timer,
    // component buttons, text info, and the ThreeGenUI info message whose button sends an event back.
    public class GuiWidgetActionsTests
    {
        [Fact]
        public void LabFsmDrivesTheWidgetsThroughTheirActions()
        {
            GUIManager gui = Ui.StartIn("Lab 07.03");
            new GameObject("EventSystem").AddComponent<EventSystem>();

            var fsm = new GameObject("LabFSM").AddComponent<PlayMakerFSM>().Fsm;
            // The FSM variables "time" and "message" receive the timer's value and the info
            // message's object from the actions below.
            FsmFloat time = fsm.Variables.GetFsmFloat("time");
            FsmGameObject saved = fsm.Variables.GetFsmGameObject("message");
            // Each action's SEQUENCE lists the operation numbers it performs, and
            // SUB_OPTIONS_MASKS holds one entry per operation number. The dialog's array therefore
            // has seven entries to reach index 6, and the component buttons' two to reach index 1.
            // notCallFinishInEnd keeps Intro waiting for the READY event from the dialog button.
            fsm.AddState("Intro",
                new HeaderActions { SEQUENCE = "0;1;2", visible = true, topText = "Лабораторная работа", bottomText = "Измерьте время" },
                new TimerActions { SEQUENCE = "0", visible = true },
                new DialogActions
                {
                    SEQUENCE = "0;1;6", visible = true, content = "Готовы?", notCallFinishInEnd = true,
                    SUB_OPTIONS_MASKS = new FsmInt[] { 0, 0, 0, 0, 0, 0, 1 },
                    firstButtonText = "Да", firstButtonEvent = new FsmEvent("READY")
                });
            // Measure hides the dialog and runs the timer; the everyFrame timer action copies the
            // running time into "time" on every frame.
            fsm.AddState("Measure",
                new DialogActions { SEQUENCE = "0", visible = false },
                new TimerActions { SEQUENCE = "1" },
                new ComponentButtonsActions { SEQUENCE = "1", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 1 }, tableButtonVisible = true },
                new TextInfosActions { SEQUENCE = "1", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 3 }, secondVisible = true, secondText = "t = ?" },
                new TimerActions { SEQUENCE = "5", time = time, everyFrame = true });
            // Result stops the timer and reads its time once, then shows an info message that
            // never expires (LifeTime 0). Its single button sends AGAIN and closes the message.
            // The state then finishes into Wait.
            fsm.AddState("Result",
                new TimerActions { SEQUENCE = "2;5", time = time },
                new InfoMessageShow
                {
                    InfoMessage = "Время измерено", UseButton = InfoMessageShow.ButtonUsing.One, LifeTime = 0f, SaveInstance = saved,
                    Buttons = new[] { new InfoMessageShow.ButtonInfo { Text = "Ещё раз", Event = new FsmEvent("AGAIN"), CloseMessageAfterClick = true } }
                });
            fsm.AddState("Wait");
            fsm.AddTransition("Intro", "READY", "Measure");
            fsm.AddTransition("Measure", "STOP", "Result");
            fsm.AddTransition("Result", "FINISHED", "Wait");
            fsm.AddTransition("Wait", "AGAIN", "Intro");
            // The first Step enters Intro and runs its actions.
            EngineHost.Step();

            Assert.Equal("Intro", fsm.ActiveStateName);
            Assert.True(gui.Header.IsVisible());
            Assert.Equal("Лабораторная работа", gui.Header.UpLabel.text);
            Assert.Equal("Измерьте время", gui.Header.DownLabel.text);
            Assert.True(gui.Dialog.IsVisible());
            Assert.Equal("Готовы?", gui.Dialog.contentLabel.text);
            Assert.Equal("00:00'00", gui.Timer.label.text);
            // One more Step is needed before the dialog's button exists; OnPress with false sends
            // the release that fires the button's event.
            EngineHost.Step();
            ClickOnObject yes = gui.Dialog.buttonsContainer.GetComponentsInChildren<ClickOnObject>().Single();
            Assert.Equal("Да", yes.GetComponentInChildren<UILabel>().text);
            yes.SendMessage("OnPress", false);

            Assert.Equal("Measure", fsm.ActiveStateName);
            Assert.False(gui.Dialog.IsVisible());
            Assert.True(gui.Timer.IsVisible());
            Assert.True(gui.TableButtonObject.Visible);
            Assert.True(gui.TextInfoSecond.gameObject.activeSelf);
            Assert.Equal("t = ?", gui.TextInfoSecond.label.text);
            // 90 frames at 1/60 s make 1.5 s. The hundredths come from time * 100 % 100, so 1.5 s
            // shows as "00:01'50".
            EngineHost.Run(90, 1 / 60f);
            Assert.InRange(time.Value, 1.45f, 1.55f);
            Assert.Equal("00:01'" + ((int)(time.Value * 100 % 100)).ToString("00"), gui.Timer.label.text);

            // STOP moves the FSM to Result, and Result finishes into Wait. The 30 extra frames
            // show the stopped timer no longer counting.
            fsm.Event("STOP");
            float stopped = time.Value;
            EngineHost.Run(30, 1 / 60f);
            Assert.Equal("Wait", fsm.ActiveStateName);
            Assert.Equal(stopped, gui.Timer.GetCurrentTime());
            // Single requires exactly one info message, the one whose object the action saved into
            // "message".
            InfoMessageBehaviour message = UnityEngine.Object.FindObjectsOfType<InfoMessageBehaviour>().Single();
            Assert.Same(message.gameObject, saved.Value);
            Assert.Equal("Время измерено", message.transform.Find("Back/FirstLine/Message").GetComponent<Text>().text);
            GameObject again = message.transform.Find("Back/ButtonsContainer/0").gameObject;
            Assert.Equal("Ещё раз", again.GetComponentInChildren<Text>().text);

            // The button's AGAIN event goes back to Intro. The closed message is destroyed within
            // the following 90 frames, which Unity's null comparison detects.
            Ui.Click(again);
            Assert.Equal("Intro", fsm.ActiveStateName);
            Assert.True(gui.Dialog.IsVisible());
            EngineHost.Run(90, 1 / 60f);
            Assert.True(message == null);
        }

        // The seven-segment digits of ModernTimer (the labs' stopwatch) read the counted time: whole seconds, then hundredths.
        [Fact]
        public void ModernTimerDigitsShowTheCountedTime()
        {
            EngineHost.Reset();
            // A ModernTimer is built by hand: four digits of eleven piece objects each, in
            // minutes, minutes, seconds, seconds order.
            var timer = new GameObject("Stopwatch").AddComponent<ModernTimer>();
            ModernTimerNumber[] digits = new ModernTimerNumber[4];
            for (int d = 0; d < 4; d++)
            {
                digits[d] = new ModernTimerNumber { pieces = new GameObject[11] };
                for (int i = 0; i < 11; i++)
                {
                    digits[d].pieces[i] = new GameObject("Digit" + d + "Piece" + i);
                    digits[d].pieces[i].transform.parent = timer.transform;
                }
            }
            timer.MinuteOne = digits[0];
            timer.MinuteTwo = digits[1];
            timer.SecondOne = digits[2];
            timer.SecondTwo = digits[3];
            // Pieces 1, 4, 7, 9, 6, 3, 5 are the segments top, upper right, lower right, bottom, lower left, upper left,
            // middle; 0, 2, 8, 10 are the corners.
            int[] segments = { 1, 4, 7, 9, 6, 3, 5 };
            string[] shapes = { "1111110", "0110000", "1101101", "1111001", "0110011", "1011011", "1011111", "1110000", "1111111", "1111011" };
            // Joins the active flags of the seven segment pieces, in the order above, into a
            // string. Its index in shapes is the digit shown, or -1 when no shape matches, which
            // fails the comparisons.
            Func<ModernTimerNumber, int> read = n => Array.IndexOf(shapes, string.Concat(segments.Select(s => n.pieces[s].activeSelf ? "1" : "0")));
            EngineHost.Step();
            Assert.Equal(new[] { 0, 0, 0, 0 }, digits.Select(read));

            // Holding S for one frame starts the count. 600 steps of 0.02 s cover 12 s, and every
            // frame the digits must match.
            EngineHost.KeyDown(KeyCode.S);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.S);
            for (int frame = 0; frame < 600; frame++)
            {
                EngineHost.Step(0.02f);
                string shown = string.Concat(digits.Select(read));
                // CurrentTime is formatted with the invariant culture so the separator is always
                // '.' before it is removed; 3.46 s gives "03.46" and then "0346".
                Assert.Equal(timer.CurrentTime.ToString("00.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""), shown);
            }
            // One frame with R held brings all four digits back to zero.
            EngineHost.KeyDown(KeyCode.R);
            EngineHost.Step();
            Assert.Equal(new[] { 0, 0, 0, 0 }, digits.Select(read));
        }
    }

    // Job 11: a lab's FSM waits on the start button, then on the update button (MeasureActions' WaitClick): each shows
    // its button with a working collider while the state waits, the prefab's click reaches it, and leaving the state
    // hides it again with its collider off.
    public class StartAndUpdateButtonsTests
    {
        [Fact]
        public void StartThenUpdateButtonMoveTheLabOn()
        {
            GUIManager gui = Ui.StartIn("Lab 07.03");
            var fsm = new GameObject("LabFSM").AddComponent<PlayMakerFSM>().Fsm;
            // WaitStart runs operation 2 with mask 1 << 5 (32), and Running runs operation 1 with
            // mask 1 << 4 (16); each mask sits at the index of its operation number.
            fsm.AddState("WaitStart", new MeasureActions { SEQUENCE = "2", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 0, 1 << 5 },
                startButtonEvent = new FsmEvent("START") });
            fsm.AddState("Running", new MeasureActions { SEQUENCE = "1", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 1 << 4, 0 },
                updateButtonEvent = new FsmEvent("AGAIN") });
            fsm.AddTransition("WaitStart", "START", "Running");
            fsm.AddTransition("Running", "AGAIN", "WaitStart");
            // The first Step enters WaitStart, which shows the start button.
            EngineHost.Step();

            Assert.True(gui.StartButton.IsVisible());
            Assert.True(gui.StartButton.GetComponent<Collider>().enabled);
            Assert.False(gui.UpButton.IsVisible());
            // The click changes state at once, with no Step between it and the asserts.
            EngineHost.Click(gui.StartButton.gameObject);
            Assert.Equal("Running", fsm.ActiveStateName);
            Assert.False(gui.StartButton.IsVisible());
            Assert.False(gui.StartButton.GetComponent<Collider>().enabled);
            Assert.True(gui.UpButton.IsVisible());
            Assert.True(gui.UpButton.GetComponent<Collider>().enabled);

            EngineHost.Click(gui.UpButton.gameObject);
            Assert.Equal("WaitStart", fsm.ActiveStateName);
            Assert.False(gui.UpButton.IsVisible());
            Assert.False(gui.UpButton.GetComponent<Collider>().enabled);
            Assert.True(gui.StartButton.IsVisible());
        }
    }

    // Job 11: the legacy menu button opens its list and holds the focus; a component button taking the focus closes
    // the list and releases the menu button; the list's Back button leaves the lab for MainScene.
    public class LegacyMenuTests
    {
        [Fact]
        public void MenuListClosesOnLostFocusAndBackLeavesTheLab()
        {
            GUIManager gui = Ui.StartIn("Lab 07.03");
            // Single requires exactly one Menu under the GUI, counting inactive ones.
            Menu menu = gui.GetComponentsInChildren<Menu>(true).Single();
            int graphClicks = 0;
            // The counter proves the graph button's ClickOn fires exactly once when it takes the
            // focus.
            gui.GraphButtonObject.ClickOn += () => graphClicks++;
            EngineHost.Click(menu.gameObject);
            Assert.True(menu.IsPressed);
            Assert.True(menu.buttonsList.activeSelf);
            Assert.True(gui.FocusController.IsCurrentFocus(menu));

            EngineHost.Click(gui.GraphButtonObject.gameObject);
            Assert.Equal(1, graphClicks);
            Assert.True(gui.FocusController.IsCurrentFocus(gui.GraphButtonObject));
            Assert.False(menu.buttonsList.activeSelf);
            Assert.False(menu.IsPressed);

            EngineHost.Click(menu.gameObject);
            Assert.True(menu.buttonsList.activeSelf);
            // The Back button lives in the open list. Four frames let MainScene load, and the list
            // is closed afterwards.
            EngineHost.Click(menu.buttonsList.transform.Find("BackButton").gameObject);
            EngineHost.Run(4);
            Assert.Equal("MainScene", Application.loadedLevelName);
            Assert.False(menu.buttonsList.activeSelf);
            Assert.False(menu.IsPressed);
        }
    }

    // Job 11: the pointer resting on a tooltipable text info shows its hint in the tooltip after the hint's delay; the
    // pointer leaving hides it.
    public class TooltipTests
    {
        [Fact]
        public void HintShowsAfterTheDelayAndHidesWhenThePointerLeaves()
        {
            GUIManager gui = Ui.StartIn("Lab 07.03");
            // The first text info is made visible and tooltipable, with the hint that the tooltip
            // must show.
            TextInfo info = gui.TextInfoOne;
            info.Visible = true;
            info.isTooltipable = true;
            info.hintText = "Сила тока в цепи";
            // a still camera of its own, the only main camera
            foreach (Camera other in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.CompareTag("MainCamera")))
            {
                other.gameObject.SetActive(false);
            }
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            // The camera sits 10 units in front of the text info on the same x and y, so the text
            // info falls at the screen centre where the mouse is placed.
            cam.transform.position = new Vector3(100, 0, -10);
            info.transform.position = new Vector3(100, 0, 0);
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(info.transform.position));
            // The tooltip is still hidden after 60 frames and shown after 135 in all, so the
            // hint's delay lies between the two.
            EngineHost.Run(60);
            Assert.False(gui.Tooltip.IsVisible());
            EngineHost.Run(75);
            Assert.True(gui.Tooltip.IsVisible());
            Assert.Equal("Сила тока в цепи", gui.Tooltip.GetComponent<UILabel>().text.Trim());
            // The tooltip is moved under the same parent as the hovered text info.
            Assert.Same(info.transform.parent, gui.Tooltip.transform.parent);

            // The mouse moves to the screen corner, off the text info, and two frames are enough
            // for the tooltip to hide.
            EngineHost.SetMousePosition(new Vector3(0, 0, 0));
            EngineHost.Run(2);
            Assert.False(gui.Tooltip.IsVisible());
        }
    }
}
