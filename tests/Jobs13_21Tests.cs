using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Jobs13_21
{
    static class Fsms
    {
        // A field the FSM's author left empty: PlayMaker serialises it as a None variable.
        internal static T None<T>() where T : NamedVariable, new()
        {
            return new T { UseVariable = true };
        }
    }

    // Job 14: a lab's FSM shows the plot and sets its ranges (PlotActions, PlotController), makes a line and adds points
    // (PlotActions, GraphicLineController); the main camera's PlotRenderer rebuilds the axis and its labels (TextToOut)
    // when it renders and draws the lines in the plot's unit space.
    public class PlotsTests
    {
        static string[] Labels()
        {
            Type textType = typeof(Plot).Assembly.GetType("TextToOut");
            var texts = (IList)textType.GetField("Texts").GetValue(null);
            FieldInfo chars = textType.GetField("listOfChars", BindingFlags.NonPublic | BindingFlags.Instance);
            return texts.Cast<object>()
                .Select(t => new string(((IEnumerable)chars.GetValue(t)).Cast<object>().Select(g => (char)g.GetType().GetField("Ch").GetValue(g)).ToArray()))
                .ToArray();
        }

        [Fact]
        public void LabFsmDrawsALineOnThePlotThatTheCameraRenders()
        {
            EngineHost.Reset();
            Plot.Delete();
            var cam = new GameObject("Main Camera").AddComponent<Camera>();
            cam.gameObject.AddComponent<PlotRenderer>();

            var fsm = new GameObject("Lab").AddComponent<PlayMakerFSM>().Fsm;
            FsmObject line = fsm.Variables.GetFsmObject("line");
            fsm.AddState("Show", new PlotActions
            {
                SEQUENCE = "0;1;2", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 0, 1 | 4 },
                visible = true, MinX = 0, MaxX = 6, MinY = 0, MaxY = 70,
                XPosition = Fsms.None<FsmFloat>(), YPosition = Fsms.None<FsmFloat>(),
                XScale = Fsms.None<FsmFloat>(), YScale = Fsms.None<FsmFloat>(),
                GraphicLineStorage = line, GraphColor = new FsmColor { Value = Color.blue }, X = 2, Y = 35
            });
            fsm.AddState("Point", new GraphicLineController
            {
                CurrentAction = GraphicLineController.GraphicLineActions.AddPoint, GraphicLineStorage = line, X = 4, Y = 70
            });
            fsm.AddState("Wider", new PlotController
            {
                Show = Fsms.None<FsmBool>(), MinX = Fsms.None<FsmFloat>(), MaxX = 12, MinY = Fsms.None<FsmFloat>(),
                MaxY = Fsms.None<FsmFloat>(), XPosition = Fsms.None<FsmFloat>(), YPosition = Fsms.None<FsmFloat>(),
                XScale = Fsms.None<FsmFloat>(), YScale = Fsms.None<FsmFloat>()
            });
            fsm.AddTransition("Show", "FINISHED", "Point");
            fsm.AddTransition("Point", "FINISHED", "Wider");
            EngineHost.Run(2);

            Assert.True(Plot.IsVisible());
            Assert.Equal("Wider", fsm.ActiveStateName);
            GraphicLine drawn = Assert.Single(Plot.Instance.Lines);
            Assert.Same(drawn, line.Value);
            Assert.Equal(Color.blue, drawn.CurrentColor);
            Assert.Equal(new[] { new Vector2(2, 35), new Vector2(4, 70) }, drawn.Coordinates);
            // The renderer rebuilt the axis for 0..12 on OX (step 2) and 0..70 on OY (step 10); each label is listed twice
            // (TextToOut adds itself and Plot adds it again).
            string[] labels = Labels();
            Assert.Equal(new[] { "0", "2", "4", "6", "8", "10", "0", "10", "20", "30", "40", "50", "60" }, labels.Where((l, i) => i % 2 == 0));
            // One quad per segment, from (2, 35) to (4, 70) in the plot's unit space.
            Vector3[] quad = drawn.ToArray();
            Assert.Equal(4, quad.Length);
            Vector3 from = (quad[0] + quad[1]) / 2, to = (quad[2] + quad[3]) / 2;
            Assert.Equal(2f / 12, from.x, 4);
            Assert.Equal(0.5f * Plot.ScaleOy, from.y, 4);
            Assert.Equal(4f / 12, to.x, 4);
            Assert.Equal(Plot.ScaleOy, to.y, 4);

            // Later settings reach the drawn plot: PlotController's range redraws the line and its position and scale
            // move the plot; then GraphicLineController's width thickens the line.
            fsm.AddState("Move", new PlotController
            {
                Show = Fsms.None<FsmBool>(), MinX = Fsms.None<FsmFloat>(), MaxX = 8, MinY = Fsms.None<FsmFloat>(),
                MaxY = Fsms.None<FsmFloat>(), XPosition = 0.5f, YPosition = 0.3f, XScale = 0.5f, YScale = 0.4f
            });
            fsm.AddState("Thick", new GraphicLineController
            {
                CurrentAction = GraphicLineController.GraphicLineActions.SetWidth, GraphicLineStorage = line, Width = 0.05f
            });
            fsm.AddTransition("Wider", "MOVE", "Move");
            fsm.AddTransition("Move", "THICK", "Thick");
            fsm.Event("MOVE");
            EngineHost.Step();
            quad = drawn.ToArray();
            Assert.Equal(4f / 8, (quad[2].x + quad[3].x) / 2, 4);
            Transform placed = Plot.Instance.graphicPosGO.transform;
            Assert.True(Vector3.Distance(new Vector3(0.5f - (float)Screen.width / Screen.height, -0.7f, 0), placed.position) < 1e-4f);
            Assert.Equal(new Vector3(0.5f, 0.4f, 0), placed.localScale);
            fsm.Event("THICK");
            EngineHost.Step();
            quad = drawn.ToArray();
            Assert.Equal(0.05f, Vector3.Distance(quad[0], quad[1]), 4);
        }
    }

    // Job 15: a lab's FSM shows the GUI's first zoom zone with a zoom camera (ZoomZoneActions); the zone shows the camera's
    // render texture, NGUI's scroll over it zooms the camera and a drag moves it.
    public class ZoomZonesTests
    {
        [Fact]
        public void FsmShowsTheZoomZoneWithItsCameraWhichScrollZooms()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            GUIManager gui = GUIManager.Instance;
            EngineHost.Step();

            var camGo = new GameObject("ZoomCamera");
            camGo.SetActive(false);
            var cam = camGo.AddComponent<Camera>();
            var zoomCam = camGo.AddComponent<ZoomCamera>();
            zoomCam.bindedCamera = cam;
            camGo.SetActive(true);

            var fsm = new GameObject("Lab").AddComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Zoom", new ZoomZoneActions
            {
                SEQUENCE = "0;1;2;4;5", zoneInstance = ZoomZoneActions.ZoneInstance.First, visible = true,
                zoneCamera = camGo, position = new FsmVector2 { Value = new Vector2(100, 50) },
                scale = new FsmVector2 { Value = new Vector2(1.5f, 1.5f) }
            });
            EngineHost.Step();

            IXDETO.ZoomZone zone = gui.ZoomZone;
            Assert.True(zone.Visible);
            Assert.Same(zoomCam, zone.ZoomCamera);
            Assert.NotNull(zoomCam.RenderTexture);
            Assert.Same(zoomCam.RenderTexture, cam.targetTexture);
            Assert.Same(zoomCam.RenderTexture, zone.ZoomZoneTexture.material.GetTexture("_MainTex"));
            Assert.Equal(new Vector3(100, 50, 0), zone.transform.localPosition);

            EngineHost.SetMousePosition(gui.GUICamera.WorldToScreenPoint(zone.transform.position));
            EngineHost.Scroll(0.5f);
            EngineHost.Step();
            Assert.Equal(65f, cam.fieldOfView, 3);
            EngineHost.Scroll(20f);
            EngineHost.Step();
            Assert.Equal(65f, cam.fieldOfView, 3);
            zone.MoveUp();
            Assert.Equal(-0.5f, camGo.transform.localPosition.y, 3);
            EngineHost.Drag(zone.gameObject, new Vector3(10, 10, 0), new Vector3(30, 0, 0), 2);
            Assert.Equal(new Vector3(120, 40, 0), zone.transform.localPosition);
        }

        // The mouse zoom dispatcher on the GUI lets the highest active priority have the wheel: a lab's table, opened by
        // the table button, takes it from the desktop orbit camera, which still turns; the main menu takes every mouse source.
        [Fact]
        public void TablePriorityTakesTheWheelFromTheOrbitCamera()
        {
            Table table = DataTablesTests.LoadBoundTable(out Fsm fsm, new FsmBool());
            GUIManager gui = GUIManager.Instance;
            var orbit = new GameObject("Main Camera").AddComponent<MouseOrbitWithWheelZoom>();
            orbit.Target = new GameObject("Table").transform;
            EngineHost.Step();

            EngineHost.Scroll(1f);
            EngineHost.Step();
            Assert.Equal(7f, orbit.Distance, 3);

            EngineHost.Click(gui.TableButtonObject.gameObject);
            EngineHost.Step();
            EngineHost.Scroll(1f);
            EngineHost.SetAxis("Mouse X", 0.1f);
            EngineHost.MouseDown(1);
            EngineHost.Step();
            Assert.Equal(7f, orbit.Distance, 3);
            Assert.Equal(25f, orbit.X, 3);

            EngineHost.Click(gui.TableButtonObject.gameObject);
            Assert.False(table.IsVisible());
            EngineHost.Scroll(1f);
            EngineHost.Step();
            Assert.Equal(4f, orbit.Distance, 3);
        }
    }

    // Job 16: a label with GUILocalize takes its word for the interface language when it wakes, follows the GUI's
    // locale while it is on, and stops following once it is off.
    public class LocalisationTests
    {
        [Fact]
        public void LocalizedLabelFollowsTheGuiLocale()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            GUIManager gui = GUIManager.Instance;
            EngineHost.Step();

            var go = new GameObject("TableTitle");
            go.SetActive(false);
            UILabel label = go.AddComponent<UILabel>();
            GUILocalize localize = go.AddComponent<GUILocalize>();
            localize.LocalizedWordDictionary = new GUILocalize.WordDictionary();
            BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(SerializableDictionary<string, string>).GetField("keys", own).SetValue(localize.LocalizedWordDictionary,
                new System.Collections.Generic.List<string> { "russian", "english" });
            typeof(SerializableDictionary<string, string>).GetField("values", own).SetValue(localize.LocalizedWordDictionary,
                new System.Collections.Generic.List<string> { "Таблица", "Table" });
            go.SetActive(true);
            Assert.Equal("Таблица", label.text);
            EngineHost.Step();

            gui.Locale = "english";
            Assert.Equal("Table", label.text);
            go.SetActive(false);
            gui.Locale = "russian";
            Assert.Equal("Table", label.text);
            go.SetActive(true);
            gui.Locale = "english";
            gui.Locale = "russian";
            Assert.Equal("Таблица", label.text);
        }
    }

    // Job 21: the desktop rig that CamManager loads orbits the shared table with the right mouse button and zooms with
    // the wheel; the table can be hidden; a lab object with AddPointLightPrefab gets its point light; a CamOrbit camera
    // turns while the right button is held and zooms otherwise.
    public class DesktopViewTests
    {
        [Fact]
        public void DesktopCameraOrbitsTheTableAndLabObjectsGetTheirLight()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            CamManager.ARActive = false;
            var lamp = new GameObject("Lamp").AddComponent<AddPointLightPrefab>();
            EngineHost.Step();

            var orbit = Camera.main.GetComponent<MouseOrbitWithWheelZoom>();
            Transform table = orbit.Target;
            Assert.True(table.Find("CylTable").gameObject.activeSelf);
            CreateTable.SetTableActive(false);
            Assert.False(table.Find("CylTable").gameObject.activeSelf);
            CreateTable.SetTableActive(true);

            EngineHost.SetAxis("Mouse X", 0.2f);
            EngineHost.MouseDown(1);
            EngineHost.Scroll(1f);
            EngineHost.Step();
            EngineHost.SetAxis("Mouse X", 0f);
            EngineHost.MouseUp(1);
            Assert.Equal(50f, orbit.X, 3);
            Assert.Equal(7f, Vector3.Distance(orbit.transform.position, table.position), 3);
            Assert.True(Vector3.Distance(Quaternion.Euler(45, 50, 0) * new Vector3(0, 0, -7), orbit.transform.position) < 1e-3f);

            Transform light = lamp.transform.Find("ObjectLight");
            Assert.Equal(LightType.Point, light.GetComponent<Light>().type);
            Assert.Equal(Vector3.zero, light.localPosition);

            var camOrbit = new GameObject("OrbitCamera").AddComponent<CamOrbit>();
            camOrbit.target = table;
            camOrbit.transform.position = new Vector3(0, 0, -10);
            EngineHost.Step();
            EngineHost.Scroll(0.5f);
            EngineHost.Step();
            Assert.Equal(new Vector3(0, 0, -5), camOrbit.transform.position);
            EngineHost.MouseDown(1);
            EngineHost.SetAxis("Mouse X", 2.5f);
            EngineHost.Run(3);
            EngineHost.SetAxis("Mouse X", 0f);
            EngineHost.Step();
            Assert.Equal(90f, camOrbit.transform.eulerAngles.y, 2);
            Assert.True(Vector3.Distance(new Vector3(-5, 0, 0), camOrbit.transform.position) < 1e-3f);
        }
    }

    // Job 13: a lab's FSM loads a table from its XML (TableActions), opens its rows, binds it to the GUI's table button
    // (ComponentButtonsActions) and waits on the full check; the button's notificator counts the wrong answers and the
    // check moves the FSM on once the pupil's answers are right.
    public class DataTablesTests
    {
        const string Xml = @"<TableModel>
  <TableInfo><Coordinates x=""0"" y=""0""/>
    <Button i=""0"" j=""0"" backgroundColor=""RGBA(1, 1, 1, 1)""><DefaultValue id=""b0"">Проверить</DefaultValue><Actions/></Button>
    <Button i=""0"" j=""1"" backgroundColor=""RGBA(1, 1, 1, 1)""><DefaultValue id=""b1"">Сброс</DefaultValue><Actions/></Button>
    <Button i=""0"" j=""2"" backgroundColor=""RGBA(1, 1, 1, 1)""><DefaultValue id=""b2"">Ответ</DefaultValue><Actions/></Button>
  </TableInfo>
  <Row id=""0"">
    <Label i=""0"" j=""0"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""h0"">m, кг</DefaultValue></Label>
    <Label i=""0"" j=""1"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""h1"">P, Н</DefaultValue></Label>
  </Row>
  <Row id=""1"">
    <Input i=""1"" j=""0"" inputType=""Float"" backgroundColor=""RGBA(1, 1, 1, 1)"" errorBackgroundColor=""RGBA(1, 0, 0, 1)"" autoCheck=""True"" autoCheckBackgroundChange=""True"">
      <InitValue id=""i"">0</InitValue><StandartValue id=""s"">2</StandartValue><DeviationValue id=""d"">0.1</DeviationValue><DeltaChangeValue id=""c"">0.1</DeltaChangeValue>
    </Input>
    <Label i=""1"" j=""1"" backgroundColor=""RGBA(0.3, 0.3, 0.3, 0.8)""><DefaultValue id=""f""></DefaultValue></Label>
  </Row>
</TableModel>";

        // The lab's FSM as the test below arranges it: the table loaded, bound to the table button, the full check waiting.
        internal static Table LoadBoundTable(out Fsm fsm, FsmBool right)
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            GUIManager gui = GUIManager.Instance;
            EngineHost.Step();

            fsm = new GameObject("Lab").AddComponent<PlayMakerFSM>().Fsm;
            FsmGameObject tableGo = fsm.Variables.GetFsmGameObject("table");
            fsm.AddState("Load", new TableActions
            {
                SEQUENCE = "0;2;10", xml = new TextAsset(Xml), storageTable = tableGo, indexesForAddTable = tableGo,
                indexesForAdd = new FsmInt[] { 0, 1 }, formulaTable = tableGo, posXtoFormula = new FsmInt[] { 1 },
                posYtoFormula = new FsmInt[] { 1 }, formulas = new FsmString[] { "{1,0}*9.8" }
            }, new ComponentButtonsActions
            {
                SEQUENCE = "1", SUB_OPTIONS_MASKS = new FsmInt[] { 0, 2 }, tableGameObjectToBind = tableGo
            });
            fsm.AddState("Check", new TableActions
            {
                SEQUENCE = "15", tableForFullCheck = tableGo, fullCheckOnlyOpened = true, fullCkeckStoreResult = right,
                fullCheckSuccessEvent = new FsmEvent("RIGHT")
            });
            fsm.AddState("Done");
            fsm.AddTransition("Load", "FINISHED", "Check");
            fsm.AddTransition("Check", "RIGHT", "Done");
            EngineHost.Run(2);
            return tableGo.Value.GetComponent<Table>();
        }

        [Fact]
        public void LabFsmLoadsATableAndWaitsForRightAnswers()
        {
            var right = new FsmBool();
            Table table = LoadBoundTable(out Fsm fsm, right);
            GUIManager gui = GUIManager.Instance;
            Assert.Same(gui.TableLoader.TablesPanel.transform, table.transform.parent);
            Assert.Equal("Check", fsm.ActiveStateName);
            Assert.False(right.Value);
            Assert.False(table.IsVisible());
            EngineHost.Click(gui.TableButtonObject.gameObject);
            Assert.True(table.IsVisible());
            // Each of the model's three buttons shows on its own button.
            Assert.Equal(new[] { "True Проверить", "True Сброс", "True Ответ" }, new[] { table.buttonFirst, table.buttonSecond, table.buttonThird }
                .Select(b => b.activeSelf + " " + b.GetComponentsInChildren<UILabel>(true)[0].text));
            GameObject badge = gui.TableButtonObject.transform.Find("Notificator").gameObject;
            Assert.True(badge.activeSelf);
            Assert.Equal("1", badge.transform.Find("Label").GetComponent<UILabel>().text);

            Assert.True(table.SetValueToCellByCoord("2", 1, 0));
            EngineHost.Step();
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.True(right.Value);
            Assert.Equal("19.6", table.GetValueFromCellByCoord(1, 1));
            Assert.False(badge.activeSelf);

            // A check with a later option (ShowAll) still waits for the answers to come right.
            FsmGameObject tableGo = fsm.Variables.GetFsmGameObject("table");
            fsm.AddState("Recheck", new TableActions
            {
                SEQUENCE = "15;18", tableForFullCheck = tableGo, fullCheckOnlyOpened = true, fullCkeckStoreResult = right,
                fullCheckSuccessEvent = new FsmEvent("RIGHT"), showAllTable = tableGo
            });
            fsm.AddTransition("Done", "AGAIN", "Recheck");
            fsm.AddTransition("Recheck", "RIGHT", "Done");
            Assert.True(table.SetValueToCellByCoord("3", 1, 0));
            fsm.Event("AGAIN");
            Assert.Equal("Recheck", fsm.ActiveStateName);
            Assert.True(table.SetValueToCellByCoord("2", 1, 0));
            EngineHost.Step();
            Assert.Equal("Done", fsm.ActiveStateName);
        }

        // Job 13: with the table open, the notificator fills in the right answers on Ctrl+Shift+Alt+F (KeyHandler); a click
        // on the badge fills them only in the Windows editor, so in the player it leaves the answers as they are.
        [Fact]
        public void CtrlShiftAltFFillsTheBoundTableButAClickOnTheBadgeDoesNotInThePlayer()
        {
            var right = new FsmBool();
            Table table = LoadBoundTable(out Fsm fsm, right);
            EngineHost.Click(GUIManager.Instance.TableButtonObject.gameObject);
            GameObject badge = GUIManager.Instance.TableButtonObject.transform.Find("Notificator").gameObject;
            EngineHost.Click(badge);
            EngineHost.Step();
            Assert.Equal("Check", fsm.ActiveStateName);
            Assert.Equal("1", badge.transform.Find("Label").GetComponent<UILabel>().text);

            EngineHost.KeyDown(KeyCode.LeftControl);
            EngineHost.KeyDown(KeyCode.LeftShift);
            EngineHost.KeyDown(KeyCode.LeftAlt);
            EngineHost.KeyDown(KeyCode.F);
            EngineHost.Step();
            EngineHost.Step();
            Assert.Equal("2", table.GetValueFromCellByCoord(1, 0));
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.True(right.Value);
            Assert.False(badge.activeSelf);
        }
    }
}
