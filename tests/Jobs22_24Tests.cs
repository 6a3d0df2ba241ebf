/*
 * Drives the circuit playground through simulated mouse, touch and engine steps, and checks what
 * the circuit code does in response. CircuitScene builds a board under a downward-looking camera,
 * with its configurator, palette, connection manager and zoom zone manager. Its helpers drag
 * elements from the palette to board coordinates, click cleats to toggle wires, click 3D handles
 * and buttons, slide a rheostat handle, and chain PlayMaker states into a lab sequence. Each test
 * first resets the host and the GUI, builds a scene with only the element configs it needs, and
 * runs two steps so the palette loads. It then places, wires and operates elements, and asserts
 * solved model values, indicator texts, GUI labels and lab FSM states.
 */
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Jobs22_24
{
    // Jobs 22-24: the circuit playground as a lab scene holds it: a board lying flat under a camera looking down,
    // with Playground, its configurator, palette, connection manager and zoom zone manager, elements loaded
    // from their prefabs into the palette and dragged onto the board, wires made by clicking cleats.
    static class CircuitScene
    {
        /// <summary>
        /// Returns the board's Playground with every reference it uses already assigned. Any config
        /// array left null becomes an empty array, so the configurator never holds null, and the
        /// element types a test omits simply have no samples. Nothing here steps the engine:
        /// callers run EngineHost afterwards so the palette can load its samples.
        /// </summary>
        public static Playground Build(PlaygroundConfigurator.AmpermeterConfig[] ammeters = null,
            PlaygroundConfigurator.BatteryConfig[] batteries = null, PlaygroundConfigurator.LampConfig[] lamps = null,
            PlaygroundConfigurator.SwitcherConfig[] switchers = null, PlaygroundConfigurator.ResistorConfig[] resistors = null,
            PlaygroundConfigurator.ReostatConfig[] reostats = null, PlaygroundConfigurator.VoltmeterConfig[] voltmeters = null)
        {
            // The MainCamera tag is what lets Camera.main find this camera, and every helper below
            // projects world points to the screen through it.
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            // Twenty units above the origin, pitched 90 degrees, the camera looks straight down
            // the -Y axis at the board.
            cam.transform.position = new Vector3(0, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);

            var lab = new GameObject("CircuitLab");
            // The layer is looked up by name, so the project's layer list must define
            // CircuitPlayground.
            var board = new GameObject("Playground") { layer = LayerMask.NameToLayer("CircuitPlayground") };
            board.transform.parent = lab.transform;
            // A 90 degree turn about X lays the board's local XY plane flat on the world XZ plane,
            // facing the camera. The 10x10 scale makes its local span of -0.5..0.5 cover -5..5
            // world units.
            board.transform.localRotation = Quaternion.Euler(90, 0, 0);
            board.transform.localScale = new Vector3(10, 10, 1);
            // This box matches the board's face in local space and is only 0.01 thick, so mouse
            // and drop hits have a surface to land on.
            board.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.01f);
            board.AddComponent<MeshRenderer>();
            // The FSM component sits on the board itself; the palette test fetches it with
            // GetComponent to add its Enable and Activate states.
            board.AddComponent<PlayMakerFSM>();
            var playground = board.AddComponent<Playground>();
            var conf = board.AddComponent<PlaygroundConfigurator>();
            // The seven ?? fallbacks are what let each test pass only the element kinds it uses by
            // name.
            conf.AmpermeterConf = ammeters ?? new PlaygroundConfigurator.AmpermeterConfig[0];
            conf.BatteryConf = batteries ?? new PlaygroundConfigurator.BatteryConfig[0];
            conf.LampConf = lamps ?? new PlaygroundConfigurator.LampConfig[0];
            conf.ResistorConf = resistors ?? new PlaygroundConfigurator.ResistorConfig[0];
            conf.SwitcherConf = switchers ?? new PlaygroundConfigurator.SwitcherConfig[0];
            conf.VoltmeterConf = voltmeters ?? new PlaygroundConfigurator.VoltmeterConfig[0];
            conf.ReostatConf = reostats ?? new PlaygroundConfigurator.ReostatConfig[0];
            // Playground reaches its configurator, connection manager and zoom manager through
            // these fields, so all of them are set before the caller's first engine step.
            playground.Configurator = conf;
            playground.PlaygroundConnectionManager = board.AddComponent<PlaygroundConnectionManager>();
            playground.ZoomZoneManager = board.AddComponent<PlaygroundZoomZoneManager>();

            // The palette object is a child of the board at local x 0.7. The board's edge is at
            // 0.5, so the palette sits 0.2 board units (2 world units) past the edge, outside the
            // board's collider.
            var palette = new GameObject("Palette");
            palette.transform.parent = board.transform;
            palette.transform.localPosition = new Vector3(0.7f, 0, 0);
            palette.transform.localRotation = Quaternion.identity;
            // A scale of 0.1 under the board's scale of 10 gives palette content unit world scale
            // in X and Y.
            palette.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // The PlaygroundPalette component lives on the board, while its Palette field points
            // at the child transform that holds the samples.
            playground.Palette = board.AddComponent<PlaygroundPalette>();
            playground.Palette.Palette = palette.transform;
            return playground;
        }

        // Drags the element with the mouse onto the point (x, y) of the board's own plane (the board spans -0.5..0.5).
        public static void DragOnto(ElementBehaviour element, float x, float y)
        {
            // Both points are projected through Camera.main, so Build must already have run. The
            // target is lifted from board-local space with TransformPoint. For example (-0.21,
            // 0.11) scales to (-2.1, 1.1, 0), and the 90 degree tilt turns that into world (-2.1,
            // 0, 1.1).
            var from = Camera.main.WorldToScreenPoint(element.transform.position);
            var to = Camera.main.WorldToScreenPoint(Playground.Instance.transform.TransformPoint(new Vector3(x, y, 0)));
            // The drag starts at the element's current screen position, which for a palette sample
            // lies beside the board.
            EngineHost.Drag(element.gameObject, from, to, 5);
            // One more step lets the drop be handled before the caller asserts placement or takes
            // the next palette sample.
            EngineHost.Step();
        }

        public static T InPalette<T>() where T : ElementBehaviour
        {
            // Returns the instance of T that is not yet placed, which is the sample waiting in the
            // palette. First throws if every T is already placed. When a config array has several
            // entries, each placement makes the next entry appear, so repeated calls walk through
            // them in config order: the branched test gets the 2 ohm resistor first and the 4 ohm
            // one second.
            return Object.FindObjectsOfType<T>().First(e => !Playground.Instance.IsElementPlaced(e));
        }

        // Presses and releases the mouse over a 3D object, through the camera, as the engine's OnMouse* messages.
        public static void MouseClick(Transform target)
        {
            // The target is projected through the same camera as the drags. Press and release each
            // get their own step, so the engine sees them in separate frames.
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(target.position));
            EngineHost.MouseDown(0);
            EngineHost.Step();
            EngineHost.MouseUp(0);
            EngineHost.Step();
        }

        // Wires a series loop: the battery's A to the first element's A, each element's B to the next one's A, the last
        // one's B back to the battery's B.
        public static void Loop(ElementBehaviour battery, params ElementBehaviour[] chain)
        {
            // chain must hold at least one element, since an empty chain throws on chain[0]. For
            // example, Loop(battery, ammeter, reostat, switcher) makes four wires:
            // battery.A-ammeter.A, ammeter.B-reostat.A, reostat.B-switcher.A and
            // switcher.B-battery.B. Because Wire toggles a pair, calling Loop on pairs that are
            // already wired takes those wires away.
            Wire(battery.CleatA, chain[0].CleatA);
            for (int i = 1; i < chain.Length; i++)
            {
                Wire(chain[i - 1].CleatB, chain[i].CleatA);
            }
            Wire(chain[chain.Length - 1].CleatB, battery.CleatB);
        }

        // Slides the rheostat's handle with the mouse to a fraction of its travel.
        public static void SlideTo(ReostatBehaviour reostat, float fraction)
        {
            var h = reostat.handle;
            // The target x is MinX + fraction * (MaxX - MinX), with y and z kept. It is built in
            // the parent's space, because localPosition lives there, and then lifted to world
            // space for projection. In the 0..20 ohm rheostat lab a fraction of 0.5 is expected to
            // give 10 ohm, and 0.05 to give 1 ohm.
            var end = h.transform.parent.TransformPoint(new Vector3(h.MinX + fraction * (h.MaxX - h.MinX), h.transform.localPosition.y, h.transform.localPosition.z));
            // The drag starts from the handle's current screen position, so repeated slides always
            // move from wherever the last slide left the handle.
            EngineHost.Drag(h.gameObject, Camera.main.WorldToScreenPoint(h.transform.position), Camera.main.WorldToScreenPoint(end), 4);
            EngineHost.Step();
        }

        // A lab FSM whose states wait in turn: state i holds its action and goes to state i + 1 on its event.
        public static Fsm Steps(GameObject owner, params (FsmStateAction action, string evt)[] steps)
        {
            // Each call adds a new PlayMakerFSM component, so one GameObject can carry several,
            // and the returned Fsm belongs to the new one.
            var fsm = owner.AddComponent<PlayMakerFSM>().Fsm;
            // Using <= makes one more state than there are steps: S0..Sn, where the last state is
            // empty and the FSM rests after the final event. With two steps, S0 and S1 hold the
            // actions and S2 is empty.
            for (int i = 0; i <= steps.Length; i++)
            {
                fsm.AddState("S" + i, i < steps.Length ? new[] { steps[i].action } : new FsmStateAction[0]);
            }
            for (int i = 0; i < steps.Length; i++)
            {
                // Each transition uses the event name given with its step. That name must match
                // the FsmEvent the step's action fires, otherwise the FSM stays where it is.
                fsm.AddTransition("S" + i, steps[i].evt, "S" + (i + 1));
            }
            return fsm;
        }

        public static void Wire(ElementCleatBehaviour a, ElementCleatBehaviour b)
        {
            // The two clicks run without a step between them, and one step follows, so the
            // connection and any solve are handled before the caller checks. Clicking a pair that
            // is already connected takes its wire away instead, as the wiring tests rely on.
            EngineHost.Click(a.gameObject);
            EngineHost.Click(b.gameObject);
            EngineHost.Step();
        }
    }

    // Job 22: board and elements: the palette loads one sample per configured type, elements take their
    // configured values, and an element dragged onto the board snaps to a free grid point and is replaced.
    public class BoardAndElementsTests
    {
        [Fact]
        public void ThePaletteOffersConfiguredElementsThatSnapOntoTheBoard()
        {
            // Every test starts with these two calls before building its own scene.
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // The two lamps differ, 9 ohm and 3 ohm, so the test can tell which lamp config the
            // palette is currently showing.
            var playground = CircuitScene.Build(
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 4.5f, ShowVoltage = true } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 9, RatedPower = 40, ShowResistance = true },
                               new PlaygroundConfigurator.LampConfig { Resistance = 3, RatedPower = 20 } });
            // The touch handler is needed only for the finger drag at the end of the test.
            playground.gameObject.AddComponent<CircuitLIbrary.PlaygroundTouchHandler>();
            // The lab states go on the board's own FSM. Enable turns the switcher and resistor on
            // and the rheostat off, and Activate turns on the playground. FINISHED chains them,
            // and two engine steps are expected to reach Ready.
            var fsm = playground.GetComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Enable", new PlaygroundActions { CurrentOption = PlaygroundActions.Option.EnableComponents,
                EnableSwitcher = true, EnableReostat = false, EnableResistor = true });
            fsm.AddState("Activate", new PlaygroundActions { CurrentOption = PlaygroundActions.Option.ActivatePlayground, ActivatePlayground = true });
            fsm.AddState("Ready");
            fsm.AddTransition("Enable", "FINISHED", "Activate");
            fsm.AddTransition("Activate", "FINISHED", "Ready");
            EngineHost.Run(2);

            Assert.Equal("Ready", fsm.ActiveStateName);
            // These flags come from the two actions: IsActived from Activate, and the switcher on
            // with the rheostat off from Enable.
            Assert.True(playground.IsActived && playground.IsSwitcherEnable && !playground.IsReostatEnable);
            Assert.True(playground.Palette.IsInit);
            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            // The first battery sample is expected to be named Battery1.
            Assert.Equal("Battery1", battery.name);
            Assert.Equal(4.5f, battery.GetCalculableElement().Voltage);
            // ShowVoltage puts the voltage on the battery's indicator, while its amperage
            // indicator stays hidden.
            Assert.Equal("U = 4.5", battery.VoltageIndicator.text);
            Assert.False(battery.AmperageIndicator.gameObject.activeSelf);
            Assert.Equal(9, lamp.GetCalculableElement().Resistance);
            // Unit scale on the lightning plane means the lamp is not lit while it waits in the
            // palette.
            Assert.Equal(Vector3.one, lamp.LightningPlanes[0].transform.localScale);
            // two types share the palette's height of 5: battery slot centred at -1.25, lamp slot at 1.25
            Assert.Equal(-1.25f, battery.transform.localPosition.y, 3);
            Assert.Equal(1.25f, lamp.transform.localPosition.y, 3);

            // This drop point is deliberately off a cell centre, so the snapping can be checked
            // below.
            CircuitScene.DragOnto(lamp, -0.21f, 0.11f);

            Assert.True(playground.IsElementPlaced(lamp));
            // The count is 1 because only the lamp has been placed so far.
            Assert.Equal(1, playground.CountOfPlacedElements);
            // cell centres are at (i + 0.5) / 25 - 0.5: the nearest to (-0.21, 0.11) is (7, 15)
            Assert.Equal(new[] { 7, 15 }, playground.GetPlaygroundPointCoordinates(lamp.CurrentPoint));
            var local = playground.transform.InverseTransformPoint(lamp.transform.position);
            // Snapping trace: x gives (-0.21 + 0.5) * 25 = 7.25, nearest cell 7, centre 7.5 / 25 -
            // 0.5 = -0.2. y gives (0.11 + 0.5) * 25 = 15.25, cell 15, centre 15.5 / 25 - 0.5 =
            // 0.12.
            Assert.Equal(-0.2f, local.x, 3);
            Assert.Equal(0.12f, local.y, 3);
            // the palette got the second configured lamp in its place; the battery has no second sample
            var next = CircuitScene.InPalette<LampBehaviour>();
            // The 3 ohm lamp takes the freed lamp slot, at the same height of 1.25.
            Assert.Equal(3, next.GetCalculableElement().Resistance);
            Assert.Equal(1.25f, next.transform.localPosition.y, 3);
            // There is still just one battery in the scene, because its config array has only one
            // entry.
            Assert.Single(Object.FindObjectsOfType<BatteryBehaviour>());

            // a finger drags the battery onto the board (the first touch moves the mouse position, as on a device)
            var to = Camera.main.WorldToScreenPoint(playground.transform.TransformPoint(new Vector3(0.2f, -0.2f, 0)));
            // One step per phase, each with a single touch: Began at the battery's screen
            // position, then Moved and Ended at the target. The mouse position is set to the same
            // point each time.
            foreach (var (phase, p) in new[] { (TouchPhase.Began, Camera.main.WorldToScreenPoint(battery.transform.position)),
                (TouchPhase.Moved, to), (TouchPhase.Ended, to) })
            {
                EngineHost.SetMousePosition(p);
                EngineHost.SetTouches(new Touch { position = p, phase = phase });
                EngineHost.Step();
            }
            // With no arguments, SetTouches clears the touch list so later steps see no finger.
            EngineHost.SetTouches();
            Assert.True(playground.IsElementPlaced(battery));
        }
    }

    // Job 23: wiring two cleats by clicking them, the manager's solve through NormalizeCleat,
    // Test.Calculate and Test.CalculateParams on a battery-lamp loop, the rope wires and the electrons on them.
    public class WiringCheckingSolvingTests
    {
        [Fact]
        public void ABatteryLampLoopSolvesLightsTheLampAndRunsElectrons()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // 4 V over a 4 ohm lamp gives 1 A. The lamp's 4 W against its rated 8 W gives the 0.5
            // capacity asserted below.
            var playground = CircuitScene.Build(
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 4 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 4, RatedPower = 8 } });
            EngineHost.Run(2);
            // The playground is activated directly, with no lab FSM involved.
            playground.IsActived = true;
            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, 0);
            CircuitScene.DragOnto(lamp, 0.3f, 0);
            var manager = playground.PlaygroundConnectionManager;
            // Each success records the connection list it reports; failures are only counted.
            var successes = new List<List<Connection>>();
            int failures = 0;
            manager.OnSuccessBuild += (conns, all) => successes.Add(conns);
            manager.OnFailureBuild += () => failures++;

            // One wire leaves the loop open, so the manager reports exactly one failure and no
            // success.
            CircuitScene.Wire(battery.CleatA, lamp.CleatA);
            Assert.Equal(1, failures);
            Assert.Empty(successes);
            // This second wire closes the loop.
            CircuitScene.Wire(lamp.CleatB, battery.CleatB);

            Assert.Single(successes);
            // Each wire is one connection.
            Assert.Equal(2, manager.AllConnections.Count);
            Assert.True(playground.IsRunnning);
            var model = (Lamp)lamp.GetCalculableElement();
            Assert.Equal(4, model.Voltage, 3);
            Assert.Equal(1, model.Amperage, 3);
            // Power is 4 V * 1 A = 4 W, and 4 W / 8 W rated = 0.5.
            Assert.Equal(0.5f, model.Capacity, 3);
            // The battery's cleat glows green in a solved circuit; only the green channel is
            // compared.
            Assert.Equal(Color.green.g, battery.CleatA.GetComponent<Renderer>().material.GetColor("_ColorGlow").g);
            // There is one rope object per wire.
            Assert.Equal(2, Object.FindObjectsOfType<UltimateRope>().Length);

            // a second later the wires freeze and electrons run along them from the battery's + round to its -
            EngineHost.Run(70);
            // After 70 steps the lamp's tint alpha equals its 0.5 capacity.
            Assert.Equal(0.5f, lamp.LightningPlanes[0].GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
            // The rope is found by its start object, the cleat clicked first when it was wired.
            var rope = Object.FindObjectsOfType<UltimateRope>().First(r => r.RopeStart == battery.CleatA.gameObject);
            // All link joints of the first node inactive means the rope has frozen.
            Assert.True(rope.RopeNodes[0].linkJoints.All(j => !j.gameObject.activeSelf));
            Assert.True(rope.GetComponent<PlaygroundConnectionAnimator>().Play);
            var electrons = GameObject.FindGameObjectsWithTag("electron");
            Assert.NotEmpty(electrons);
            var e = electrons[0].transform.position;
            EngineHost.Run(5);
            // A changed position after five more steps shows that the electrons are moving.
            Assert.NotEqual(e, electrons[0].transform.position);

            // clicking the same pair again takes that wire away: the loop opens and the electrons go
            CircuitScene.Wire(battery.CleatB, lamp.CleatB);
            // An extra step lets the removal and the re-solve finish.
            EngineHost.Step();
            Assert.Single(manager.AllConnections);
            // The open loop is reported again, bringing failures to two.
            Assert.Equal(2, failures);
            Assert.False(playground.IsRunnning);
            Assert.Empty(GameObject.FindGameObjectsWithTag("electron"));
            // Only the rope of the remaining wire is left.
            Assert.Single(Object.FindObjectsOfType<UltimateRope>());
        }
    }

    // Job 23: the controls change a solved circuit in place: the resistor's buttons step through its values and the
    // rheostat's handle slides its resistance; the ammeter's digits follow the current.
    public class CircuitControlsTests
    {
        /// <summary>
        /// Reads the four digits left to right and classifies each by how many of its pieces are
        /// active. Ten active with piece 6 lit gives 0, four gives 1, nine gives 3, and any other
        /// count gives 8. So 01.00 reads as 0100 and 03.00 as 0300.
        /// </summary>
        static string Digits(PlaygroundDigitIndicator indicator)
        {
            // a lit piece 6 and a dark piece 5 is a 0; segment sets of the digits 0, 1, 3, 8 tell them apart here
            return string.Concat(new[] { indicator.First, indicator.Second, indicator.Third, indicator.Fourth }
                .Select(d => d.pieces.Count(p => p.activeSelf) == 10 && d.pieces[6].activeSelf ? "0"
                    : d.pieces.Count(p => p.activeSelf) == 4 ? "1" : d.pieces.Count(p => p.activeSelf) == 9 ? "3" : "8"));
        }

        [Fact]
        public void ResistorButtonsAndTheRheostatHandleRecalculateTheShownCurrent()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // 6 V drives the 1 ohm resistor and the rheostat at 5 ohm of 0..10 in series with the
            // ammeter: 6 / (1 + 5) = 1 A.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 6 } },
                resistors: new[] { new PlaygroundConfigurator.ResistorConfig { Resistance = 1, OtherResistance = new[] { 3f, 2f } } },
                reostats: new[] { new PlaygroundConfigurator.ReostatConfig { MinResistance = 0, MaxResistance = 10, Resistance = 5 } });
            EngineHost.Run(2);
            playground.IsActived = true;
            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var resistor = CircuitScene.InPalette<ResistorBehaviour>();
            var reostat = CircuitScene.InPalette<ReostatBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            // The handle value is (5 - 0) / (10 - 0) = 0.5, the handle's fraction of its travel.
            Assert.Equal(0.5f, reostat.handle.Value);
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(resistor, 0.3f, -0.3f);
            CircuitScene.DragOnto(reostat, 0.3f, 0.3f);
            CircuitScene.DragOnto(ammeter, -0.3f, 0.3f);
            // These four wires are hand-written, in the same order Loop(battery, resistor,
            // reostat, ammeter) would make them.
            CircuitScene.Wire(battery.CleatA, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, reostat.CleatA);
            CircuitScene.Wire(reostat.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, battery.CleatB);
            // Seventy steps let the digit indicator settle before it is read.
            EngineHost.Run(70);
            Assert.Equal(1, ammeter.GetCalculableElement().Amperage, 2);
            Assert.Equal("0100", Digits(ammeter.DigitIndicator));

            // the buttons do nothing until the lab enables resistors, then step 1 -> 2 ohm
            CircuitScene.MouseClick(resistor.UpButton.transform);
            // The resistance is still 1 ohm because IsResistorEnable is false until the next line,
            // so the click is ignored.
            Assert.Equal(1, resistor.GetCalculableElement().Resistance);
            playground.IsResistorEnable = true;
            // One up click is expected to give 2 ohm, even though 3 comes first in
            // OtherResistance.
            CircuitScene.MouseClick(resistor.UpButton.transform);
            Assert.Equal("R = 2", resistor.ResistanceIndicator.text);
            // The new current is 6 / (2 + 5) = 6/7, about 0.857 A.
            Assert.Equal(6f / 7, ammeter.GetCalculableElement().Amperage, 2);

            // the rheostat's handle slid to its end gives its minimum, 0 ohm: 6 V over 2 ohm
            playground.IsReostatEnable = true;
            var h = reostat.handle.transform;
            // Local x -1 in the handle's parent space is expected to be the low end of its travel,
            // which gives Value 0.
            var end = h.parent.TransformPoint(new Vector3(-1, h.localPosition.y, h.localPosition.z));
            EngineHost.Drag(h.gameObject, Camera.main.WorldToScreenPoint(h.position), Camera.main.WorldToScreenPoint(end), 4);
            EngineHost.Step();
            Assert.Equal(0, reostat.handle.Value);
            Assert.Equal("R = 0", reostat.CurrentResistanceIndicator.text);
            // With the rheostat at 0, the current is 6 / (2 + 0) = 3 A.
            Assert.Equal(3, ammeter.GetCalculableElement().Amperage, 2);
            Assert.Equal("0300", Digits(ammeter.DigitIndicator));

            // a reading with reversed polarity shows its magnitude
            ammeter.DigitIndicator.CurrentValue = -1f;
            EngineHost.Step();
            Assert.Equal("0100", Digits(ammeter.DigitIndicator));
        }
    }

    // Job 24: a circuit lab controller (08.05) with its FSM action: the first scheme built in series and
    // closed with the switch fires the controller's first build, and the FSM moves on.
    public class CircuitLabsTests
    {
        [Fact]
        public void L0805ReachesItsFirstBuildWhenTheSeriesLoopIsClosedByTheSwitch()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // The GUI manager must exist after ForgetGui, because the label asserts below read its
            // text fields.
            Assert.NotNull(GUIManager.Instance);
            // 4 V over the 8 ohm lamp gives 0.5 A, with the switch left open at first.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 4 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 8, RatedPower = 2 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() });
            EngineHost.Run(2);
            var controller = new GameObject("L0805").AddComponent<L0805_Controlller>();
            // 0.3 differs from the circuit's 0.5 A, so the label and digit asserts can tell which
            // value is displayed.
            controller.AmmeterValue = 0.3f;
            var fsm = controller.gameObject.AddComponent<PlayMakerFSM>().Fsm;
            // Enable turns on all three component kinds and Activate turns on the playground.
            // WaitFirstBuild then holds L0805_Actions, which fires FIRST_BUILD into the empty
            // SecondScheme state.
            fsm.AddState("Enable", new PlaygroundActions { CurrentOption = PlaygroundActions.Option.EnableComponents,
                EnableSwitcher = true, EnableReostat = true, EnableResistor = true });
            fsm.AddState("Activate", new PlaygroundActions { CurrentOption = PlaygroundActions.Option.ActivatePlayground, ActivatePlayground = true });
            fsm.AddState("WaitFirstBuild", new L0805_Actions { Controller = controller, CurrentOption = L0805_Actions.Option.WaitFirstBuild,
                OnFirstBuildEvent = new FsmEvent("FIRST_BUILD") });
            fsm.AddState("SecondScheme");
            fsm.AddTransition("Enable", "FINISHED", "Activate");
            fsm.AddTransition("Activate", "FINISHED", "WaitFirstBuild");
            fsm.AddTransition("WaitFirstBuild", "FIRST_BUILD", "SecondScheme");
            // A single step is expected to pass through Enable and Activate and stop at
            // WaitFirstBuild.
            EngineHost.Step();
            Assert.Equal("WaitFirstBuild", fsm.ActiveStateName);

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(lamp, 0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0.3f, 0.3f);
            CircuitScene.DragOnto(switcher, -0.3f, 0.3f);
            CircuitScene.Wire(battery.CleatA, lamp.CleatA);
            CircuitScene.Wire(lamp.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, switcher.CleatA);
            CircuitScene.Wire(switcher.CleatB, battery.CleatB);
            // The loop is complete, but with the switch open nothing runs and the lab keeps
            // waiting.
            Assert.False(playground.IsRunnning);
            Assert.Equal("WaitFirstBuild", fsm.ActiveStateName);
            // The handle's collider is enabled because the Enable state turned switchers on, which
            // is what lets the mouse click reach it.
            Assert.True(switcher.Handle.GetComponent<Collider>().enabled);

            CircuitScene.MouseClick(switcher.Handle);

            Assert.True(((Switcher)switcher.GetCalculableElement()).IsSwitched);
            Assert.True(playground.IsRunnning);
            Assert.Equal("SecondScheme", fsm.ActiveStateName);
            // the text and the ammeter's four digits (00.50) show the circuit's current, not AmmeterValue
            Assert.Equal("I = 0.4999994 A ", GUIManager.Instance.TextInfoSecond.label.text);
            EngineHost.Run(70);
            Assert.Equal(0.5f, ammeter.DigitIndicator.CurrentValue, 5);
            // The third digit shows a 5: piece 5 lit and piece 6 dark.
            Assert.True(ammeter.DigitIndicator.Third.pieces[5].activeSelf);
            Assert.False(ammeter.DigitIndicator.Third.pieces[6].activeSelf);
        }
    }

    // Job 24: the 08.07 lab (resistance from readings): the series loop with the voltmeter across the resistor, closed by
    // the switch, is accepted; each reading is kept once, a repeated one is refused, and a reading after the rheostat
    // is moved counts again.
    public class OhmLawLabTests
    {
        [Fact]
        public void L0807AcceptsTheLoopAndKeepsOnlyNewReadings()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // 6 V drives the 4 ohm resistor and the rheostat at 2 ohm of 0..10: 6 / 6 = 1 A. The
            // voltmeter across the resistor reads 1 A * 4 ohm = 4 V.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 6 } },
                resistors: new[] { new PlaygroundConfigurator.ResistorConfig { Resistance = 4 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                reostats: new[] { new PlaygroundConfigurator.ReostatConfig { MinResistance = 0, MaxResistance = 10, Resistance = 2 } },
                voltmeters: new[] { new PlaygroundConfigurator.VoltmeterConfig() });
            EngineHost.Run(2);
            playground.IsActived = true;
            // The enable flags are set directly instead of through a lab Enable state.
            playground.IsSwitcherEnable = true;
            playground.IsReostatEnable = true;
            var controller = new GameObject("L0807").AddComponent<L0807_Controller>();
            var fsm = controller.gameObject.AddComponent<PlayMakerFSM>().Fsm;
            // The Check action writes its readings into these three named FSM variables, and the
            // test reads them back.
            FsmFloat amperage = fsm.Variables.GetFsmFloat("I"), voltage = fsm.Variables.GetFsmFloat("U"), resistance = fsm.Variables.GetFsmFloat("R");
            // MEASURE from Ready or Repeated enters Check, which fires NEW back to Ready for a
            // fresh reading or SAME to Repeated for a duplicate.
            fsm.AddState("WaitBuild", new L0807_Actions { Controller = controller, CurrentOption = L0807_Actions.Option.WaitMakeBuild,
                OnMakeBuildEvent = new FsmEvent("BUILT") });
            fsm.AddState("Ready");
            fsm.AddState("Check", new L0807_Actions { Controller = controller, CurrentOption = L0807_Actions.Option.CheckMeasure,
                MeasureAmperage = amperage, MeasureVoltage = voltage, MeasureResistance = resistance,
                MeasureSuccess = new FsmEvent("NEW"), MeasureFailure = new FsmEvent("SAME") });
            fsm.AddState("Repeated");
            fsm.AddTransition("WaitBuild", "BUILT", "Ready");
            fsm.AddTransition("Ready", "MEASURE", "Check");
            fsm.AddTransition("Repeated", "MEASURE", "Check");
            fsm.AddTransition("Check", "NEW", "Ready");
            fsm.AddTransition("Check", "SAME", "Repeated");
            EngineHost.Step();

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var resistor = CircuitScene.InPalette<ResistorBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            var reostat = CircuitScene.InPalette<ReostatBehaviour>();
            var voltmeter = CircuitScene.InPalette<VoltmeterBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0.3f, -0.3f);
            CircuitScene.DragOnto(resistor, 0.3f, 0.3f);
            // The switcher sits in the top row between the resistor and the rheostat, on the
            // stretch of loop it closes.
            CircuitScene.DragOnto(switcher, -0.05f, 0.35f);
            CircuitScene.DragOnto(reostat, -0.3f, 0.3f);
            CircuitScene.DragOnto(voltmeter, 0.1f, 0);
            CircuitScene.Wire(battery.CleatA, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, switcher.CleatA);
            CircuitScene.Wire(switcher.CleatB, reostat.CleatA);
            CircuitScene.Wire(reostat.CleatB, battery.CleatB);
            CircuitScene.Wire(resistor.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, resistor.CleatB);
            // With the switch still open, the lab keeps waiting for its build.
            Assert.Equal("WaitBuild", fsm.ActiveStateName);

            CircuitScene.MouseClick(switcher.Handle);
            Assert.True(playground.IsRunnning);
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal("I = 1 A ", GUIManager.Instance.TextInfoOne.label.text);
            Assert.Equal("U = 4 В ", GUIManager.Instance.TextInfoSecond.label.text);

            // A single Event call runs Ready to Check and back to Ready. Check stores I = 1, U = 4
            // and R = U / I = 4.
            fsm.Event("MEASURE");
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal(new[] { 1.0, 4, 4 }, new[] { amperage.Value, voltage.Value, resistance.Value }.Select(v => System.Math.Round(v, 3)));
            // The same reading again is refused with SAME, which lands in Repeated.
            fsm.Event("MEASURE");
            Assert.Equal("Repeated", fsm.ActiveStateName);

            // the rheostat slid to 0 ohm: 6 V over the 4 ohm resistor
            var h = reostat.handle.transform;
            // Sliding the handle to its low end gives 0 ohm: 6 / 4 = 1.5 A, U = 6 V, and R still
            // 4.
            var end = h.parent.TransformPoint(new Vector3(-1, h.localPosition.y, h.localPosition.z));
            EngineHost.Drag(h.gameObject, Camera.main.WorldToScreenPoint(h.position), Camera.main.WorldToScreenPoint(end), 4);
            EngineHost.Step();
            // MEASURE from Repeated re-enters Check, and the new reading returns the FSM to Ready.
            fsm.Event("MEASURE");
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal(new[] { 1.5, 6, 4 }, new[] { amperage.Value, voltage.Value, resistance.Value }.Select(v => System.Math.Round(v, 3)));

            // These states are added after the FSM is already running. WAIT moves to WaitFirst,
            // and calling OnFirstMeasure directly fires FIRST, which moves to Repeated.
            fsm.AddState("WaitFirst", new L0807_Actions { Controller = controller, CurrentOption = L0807_Actions.Option.WaitFirstMeasure,
                OnFirstMeasureEvent = new FsmEvent("FIRST") });
            fsm.AddTransition("Ready", "WAIT", "WaitFirst");
            fsm.AddTransition("WaitFirst", "FIRST", "Repeated");
            fsm.Event("WAIT");
            controller.OnFirstMeasure();
            Assert.Equal("Repeated", fsm.ActiveStateName);

            // Taking the voltmeter off the board leaves the loop closed, and its wires run again.
            CircuitScene.DragOnto(voltmeter, 2f, 2f);
            Assert.True(playground.IsRunnning);
            var ropes = Object.FindObjectsOfType<UltimateRope>();
            // Each remaining connection's rope is found by its A cleat, and its animator must
            // still be playing.
            Assert.All(playground.PlaygroundConnectionManager.AllConnections, c => Assert.True(ropes.First(r => r.RopeStart == c.ACleat.gameObject)
                .GetComponent<PlaygroundConnectionAnimator>().Play));
        }
    }

    // Job 24: the 08.08 rheostat lab: the loop battery-ammeter-rheostat-switch is accepted, and the readings must be
    // taken with the handle high, then in the middle, then low; a reading at the wrong place is refused.
    public class RheostatLabTests
    {
        [Fact]
        public void L0808TakesReadingsAtHighMiddleAndLowHandle()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // 6 V over the rheostat at 20 ohm of 0..20 gives 0.3 A.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 6 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                reostats: new[] { new PlaygroundConfigurator.ReostatConfig { MinResistance = 0, MaxResistance = 20, Resistance = 20 } });
            EngineHost.Run(2);
            // The chained assignment sets all three flags to true.
            playground.IsActived = playground.IsSwitcherEnable = playground.IsReostatEnable = true;
            var controller = new GameObject("L0808").AddComponent<L0808_Controller>();
            var fsm = controller.gameObject.AddComponent<PlayMakerFSM>().Fsm;
            // Only the current is recorded in this lab.
            FsmFloat amperage = fsm.Variables.GetFsmFloat("I");
            fsm.AddState("WaitBuild", new L0808_Actions { Controller = controller, CurrentOption = L0808_Actions.Option.WaitMakeBuild,
                OnMakeBuildEvent = new FsmEvent("BUILT") });
            fsm.AddState("Ready");
            fsm.AddState("Check", new L0808_Actions { Controller = controller, CurrentOption = L0808_Actions.Option.CheckMeasure,
                MeasureAmperage = amperage,
                MeasureSuccess = new FsmEvent("TAKEN"), MeasureFailure = new FsmEvent("MISPLACED") });
            fsm.AddState("Misplaced");
            fsm.AddTransition("WaitBuild", "BUILT", "Ready");
            fsm.AddTransition("Ready", "MEASURE", "Check");
            fsm.AddTransition("Misplaced", "MEASURE", "Check");
            fsm.AddTransition("Check", "TAKEN", "Ready");
            fsm.AddTransition("Check", "MISPLACED", "Misplaced");
            EngineHost.Step();

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var reostat = CircuitScene.InPalette<ReostatBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0.3f, -0.3f);
            CircuitScene.DragOnto(reostat, 0.3f, 0.3f);
            CircuitScene.DragOnto(switcher, -0.3f, 0.3f);
            // The loop runs battery-ammeter-rheostat-switcher, and the switch is still open.
            CircuitScene.Loop(battery, ammeter, reostat, switcher);
            // Closing the switch completes the build, and BUILT moves the FSM to Ready.
            CircuitScene.MouseClick(switcher.Handle);
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal("I = 0.3 A ", GUIManager.Instance.TextInfoOne.label.text);

            // The handle is at its high end (20 ohm), and the 0.3 A reading is accepted.
            fsm.Event("MEASURE");
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal(0.3f, amperage.Value, 3);
            // A second reading at the same handle position is refused and lands in Misplaced.
            fsm.Event("MEASURE");
            Assert.Equal("Misplaced", fsm.ActiveStateName);

            // A fraction of 0.5 gives 10 ohm: 6 / 10 = 0.6 A, the middle reading.
            CircuitScene.SlideTo(reostat, 0.5f);
            Assert.Equal("I = 0.6 A ", GUIManager.Instance.TextInfoOne.label.text);
            fsm.Event("MEASURE");
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal(0.6f, amperage.Value, 3);
            // A fraction of 0.05 gives 1 ohm: 6 / 1 = 6 A, the low reading.
            CircuitScene.SlideTo(reostat, 0.05f);
            fsm.Event("MEASURE");
            Assert.Equal("Ready", fsm.ActiveStateName);
            Assert.Equal(6f, amperage.Value, 3);
        }
    }

    // Job 24: the 08.09 lamp lab: the loop battery-ammeter-lamp-switch with the voltmeter across the lamp is accepted
    // and the voltmeter shows the lamp's voltage; a voltmeter across another part is refused with a message.
    public class LampVoltageLabTests
    {
        [Fact]
        public void L0809AcceptsTheVoltmeterOnlyAcrossTheLamp()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // 4 V over the 8 ohm lamp gives 0.5 A, and the whole 4 V is expected across the lamp.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 4 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 8, RatedPower = 2 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                voltmeters: new[] { new PlaygroundConfigurator.VoltmeterConfig() });
            EngineHost.Run(2);
            playground.IsActived = playground.IsSwitcherEnable = true;
            var controller = new GameObject("L0809").AddComponent<L0809_Controller>();
            // This is a single-step sequence: S0 waits for BUILT and then rests in S1.
            var fsm = CircuitScene.Steps(controller.gameObject,
                (new L0809_Actions { Controller = controller, CurrentOption = L0809_Actions.Option.WaitMakeBuild, OnMakeBuildEvent = new FsmEvent("BUILT") }, "BUILT"));
            EngineHost.Step();

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            var voltmeter = CircuitScene.InPalette<VoltmeterBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0.3f, -0.3f);
            CircuitScene.DragOnto(lamp, 0.3f, 0.3f);
            CircuitScene.DragOnto(switcher, -0.3f, 0.3f);
            CircuitScene.DragOnto(voltmeter, 0.1f, 0);
            CircuitScene.Loop(battery, ammeter, lamp, switcher);
            // The voltmeter is first put across the ammeter, the wrong part.
            CircuitScene.Wire(ammeter.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, ammeter.CleatB);
            CircuitScene.MouseClick(switcher.Handle);
            Assert.True(playground.IsRunnning);
            // The circuit runs, but the lab stays in S0 and shows exactly one info message with
            // the expected text.
            Assert.Equal("S0", fsm.ActiveStateName);
            Assert.Equal("Сборка не соответствует схеме!", GameObject.FindObjectsOfType<IXDETO.ThreeGenUI.InfoMessageBehaviour>().Single()
                .transform.Find("Back/FirstLine/Message").GetComponent<UnityEngine.UI.Text>().text);

            // Clicking the same two pairs again removes the misplaced voltmeter wires; the next
            // two wires put it across the lamp.
            CircuitScene.Wire(ammeter.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, ammeter.CleatB);
            CircuitScene.Wire(lamp.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, lamp.CleatB);
            // With the voltmeter across the lamp, the build is accepted and BUILT moves the FSM to
            // S1.
            Assert.Equal("S1", fsm.ActiveStateName);
            Assert.Equal("U = 4 В ", GUIManager.Instance.TextInfoSecond.label.text);
            Assert.Equal("I = 0.5 A ", GUIManager.Instance.TextInfoOne.label.text);
            EngineHost.Run(70);
            // After 70 steps the voltmeter's indicator holds the lamp's 4 V.
            Assert.Equal(4f, voltmeter.DigitIndicator.CurrentValue, 3);
        }
    }

    // Job 24: the 08.21 lab (current against voltage, then against resistance) on one board: the loop
    // battery-ammeter-resistor-switch-rheostat with the voltmeter across the resistor is accepted; the first stage waits
    // for 1, 2 and 5 V on the resistor, set with the rheostat; the second stage, after the switch closes the loop again,
    // holds 5 V while the resistor's buttons give it 1, 2 and 4 ohm.
    public class CurrentLawLabTests
    {
        [Fact]
        public void L0821StagesFollowTheRheostatAndTheResistorButtons()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // 10 V drives the 1 ohm resistor and the rheostat at 10 ohm: the resistor sees 10 * 1
            // / 11, about 0.91 V. OtherResistance gives the resistor's 2 and 4 ohm steps for the
            // second stage.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 10 } },
                resistors: new[] { new PlaygroundConfigurator.ResistorConfig { Resistance = 1, OtherResistance = new[] { 2f, 4f } } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                reostats: new[] { new PlaygroundConfigurator.ReostatConfig { MinResistance = 0, MaxResistance = 10, Resistance = 10 } },
                voltmeters: new[] { new PlaygroundConfigurator.VoltmeterConfig() });
            EngineHost.Run(2);
            // The chain sets all four flags to true.
            playground.IsActived = playground.IsSwitcherEnable = playground.IsReostatEnable = playground.IsResistorEnable = true;
            // The controller exists, but no FSM is attached yet.
            var first = new GameObject("L0821").AddComponent<L0821_Controller>();
            EngineHost.Step();

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var resistor = CircuitScene.InPalette<ResistorBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            var reostat = CircuitScene.InPalette<ReostatBehaviour>();
            var voltmeter = CircuitScene.InPalette<VoltmeterBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0.3f, -0.3f);
            CircuitScene.DragOnto(resistor, 0.3f, 0.3f);
            CircuitScene.DragOnto(switcher, -0.05f, 0.35f);
            CircuitScene.DragOnto(reostat, -0.3f, 0.3f);
            CircuitScene.DragOnto(voltmeter, 0.1f, 0);
            CircuitScene.Loop(battery, ammeter, resistor, switcher, reostat);
            CircuitScene.Wire(resistor.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, resistor.CleatB);
            // The circuit is closed before the lab's steps wait for it; opening and closing the switch again counts it.
            Assert.DoesNotContain("Exception", GuiPrefabTests.Logged(() => CircuitScene.MouseClick(switcher.Handle)));
            // Four steps give states S0..S4: the build, then 1 V, 2 V and 5 V on the resistor.
            var fsm = CircuitScene.Steps(first.gameObject,
                (new L0821_Actions { Controller = first, CurrentOption = L0821_Actions.Option.WaitMakeBuild, OnMakeBuildEvent = new FsmEvent("MADE") }, "MADE"),
                (new L0821_Actions { Controller = first, CurrentOption = L0821_Actions.Option.WaitFirstMeasure, OnFirstMeasureEvent = new FsmEvent("1V") }, "1V"),
                (new L0821_Actions { Controller = first, CurrentOption = L0821_Actions.Option.WaitSecondMeasure, OnSecondMeasureEvent = new FsmEvent("2V") }, "2V"),
                (new L0821_Actions { Controller = first, CurrentOption = L0821_Actions.Option.WaitThirdMeasure, OnThirdMeasureEvent = new FsmEvent("5V") }, "5V"));
            EngineHost.Step();
            // The first click opens the loop and the second closes it, which the waiting build
            // step counts, moving to S1.
            CircuitScene.MouseClick(switcher.Handle);
            CircuitScene.MouseClick(switcher.Handle);
            Assert.Equal("S1", fsm.ActiveStateName);
            // 10 * 1 / 11 = 0.909 V, shown rounded as 0.91.
            Assert.Equal("U = 0.91 В ", GUIManager.Instance.TextInfoSecond.label.text);
            // A fraction of 0.9 gives 9 ohm: 10 / (1 + 9) = 1 A, so 1 V on the resistor and the
            // FSM moves to S2.
            CircuitScene.SlideTo(reostat, 0.9f);
            Assert.Equal("S2", fsm.ActiveStateName);
            // A fraction of 0.4 gives 4 ohm: 10 / 5 = 2 A, so 2 V and S3.
            CircuitScene.SlideTo(reostat, 0.4f);
            Assert.Equal("S3", fsm.ActiveStateName);
            // A fraction of 0.1 gives 1 ohm: 10 / 2 = 5 A, so 5 V and S4.
            CircuitScene.SlideTo(reostat, 0.1f);
            Assert.Equal("S4", fsm.ActiveStateName);
            Assert.Equal("U = 5 В ", GUIManager.Instance.TextInfoSecond.label.text);
            Assert.Equal("I = 5 A ", GUIManager.Instance.TextInfoOne.label.text);

            // The first controller is disabled before the second stage; its FSM is checked at the
            // end to still rest in S4.
            first.enabled = false;
            var second = new GameObject("L0821_2").AddComponent<L0821_SecondStageController>();
            var fsm2 = CircuitScene.Steps(second.gameObject,
                (new L0821_SecondStageActions { Controller = second, CurrentOption = L0821_SecondStageActions.Option.WaitMakeBuild, OnMakeBuildEvent = new FsmEvent("MADE") }, "MADE"),
                (new L0821_SecondStageActions { Controller = second, CurrentOption = L0821_SecondStageActions.Option.WaitFirstMeasure, OnFirstMeasureEvent = new FsmEvent("1") }, "1"),
                (new L0821_SecondStageActions { Controller = second, CurrentOption = L0821_SecondStageActions.Option.WaitSecondMeasure, OnSecondMeasureEvent = new FsmEvent("2") }, "2"),
                (new L0821_SecondStageActions { Controller = second, CurrentOption = L0821_SecondStageActions.Option.WaitThirdMeasure, OnThirdMeasureEvent = new FsmEvent("4") }, "4"));
            EngineHost.Step();
            // The switch is closed from the first stage, so this click opens the loop and the next
            // one closes it, counting as the second stage's build.
            CircuitScene.MouseClick(switcher.Handle);
            Assert.False(playground.IsRunnning);
            CircuitScene.MouseClick(switcher.Handle);
            Assert.Equal("S1", fsm2.ActiveStateName);
            // A fraction of 0.5 gives 5 ohm, which puts only about 1.67 V on the resistor. A
            // fraction of 0.1 gives 1 ohm, which puts 5 V on the 1 ohm resistor and moves to S2.
            CircuitScene.SlideTo(reostat, 0.5f);
            CircuitScene.SlideTo(reostat, 0.1f);
            Assert.Equal("S2", fsm2.ActiveStateName);
            // The resistor goes up to 2 ohm while the rheostat stays at 1 ohm: 10 * 2 / 3 is about
            // 6.67 V, not 5, so the FSM stays in S2.
            CircuitScene.MouseClick(resistor.UpButton.transform);
            Assert.Equal("S2", fsm2.ActiveStateName);
            // A fraction of 0.2 gives 2 ohm: 10 * 2 / 4 = 5 V on the 2 ohm resistor, which moves
            // to S3.
            CircuitScene.SlideTo(reostat, 0.2f);
            Assert.Equal("S3", fsm2.ActiveStateName);
            // The resistor goes up to 4 ohm, and a fraction of 0.4 gives 4 ohm: 10 * 4 / 8 = 5 V,
            // which moves to S4.
            CircuitScene.MouseClick(resistor.UpButton.transform);
            CircuitScene.SlideTo(reostat, 0.4f);
            Assert.Equal("S4", fsm2.ActiveStateName);
            Assert.Equal("S4", fsm.ActiveStateName);
        }
    }

    // Job 24: the 08.22 lab (series circuit) on one board: the loop is built three times with the ammeter moved along
    // it (L0822), and a loop built in the wrong order is refused; then, with the ammeter out (Stage2), the voltmeter is
    // put across the lamp, the resistor and both, and shows the voltage of what it spans.
    public class SeriesCircuitLabTests
    {
        [Fact]
        public void L0822MovesTheAmmeterThenStage2MovesTheVoltmeter()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // 6 V across the 4 ohm lamp and the 2 ohm resistor gives 1 A, with 4 V on the lamp and
            // 2 V on the resistor.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 6 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 4, RatedPower = 9 } },
                resistors: new[] { new PlaygroundConfigurator.ResistorConfig { Resistance = 2 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                voltmeters: new[] { new PlaygroundConfigurator.VoltmeterConfig() });
            EngineHost.Run(2);
            playground.IsActived = playground.IsSwitcherEnable = true;
            var first = new GameObject("L0822").AddComponent<L0822_Controller>();
            // Each of the three steps waits for the ammeter at a different place in the loop.
            var fsm = CircuitScene.Steps(first.gameObject,
                (new L0822_Actions { Controller = first, CurrentOption = L0822_Actions.Option.FirstMake, OnFirstMakeEvent = new FsmEvent("A") }, "A"),
                (new L0822_Actions { Controller = first, CurrentOption = L0822_Actions.Option.SecondMake, OnSecondMakeEvent = new FsmEvent("B") }, "B"),
                (new L0822_Actions { Controller = first, CurrentOption = L0822_Actions.Option.ThirdMake, OnThirdMakeEvent = new FsmEvent("C") }, "C"));
            EngineHost.Step();

            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            var resistor = CircuitScene.InPalette<ResistorBehaviour>();
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            var voltmeter = CircuitScene.InPalette<VoltmeterBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            CircuitScene.DragOnto(switcher, -0.3f, 0.3f);
            CircuitScene.DragOnto(lamp, 0.3f, 0.3f);
            CircuitScene.DragOnto(resistor, 0.3f, -0.3f);
            CircuitScene.DragOnto(ammeter, 0, -0.35f);
            CircuitScene.DragOnto(voltmeter, 0.1f, 0.05f);
            // the second stage's order first: refused
            CircuitScene.Loop(battery, switcher, lamp, ammeter, resistor);
            CircuitScene.MouseClick(switcher.Handle);
            Assert.True(playground.IsRunnning);
            // The circuit runs at 1 A, but the lab stays in S0 and shows one info message.
            Assert.Equal("S0", fsm.ActiveStateName);
            Assert.Equal("I = 1 A ", GUIManager.Instance.TextInfoOne.label.text);
            Assert.Single(Object.FindObjectsOfType<IXDETO.ThreeGenUI.InfoMessageBehaviour>());
            // (wiring a wired pair again takes the wire away)
            CircuitScene.Wire(lamp.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, battery.CleatB);
            CircuitScene.Wire(lamp.CleatB, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, battery.CleatB);
            Assert.Equal("S1", fsm.ActiveStateName);
            // These clicks remove those links and restore lamp-ammeter-resistor-battery, the order
            // refused at S0, which the second step now accepts.
            CircuitScene.Wire(lamp.CleatB, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, battery.CleatB);
            CircuitScene.Wire(lamp.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, resistor.CleatA);
            CircuitScene.Wire(resistor.CleatB, battery.CleatB);
            Assert.Equal("S2", fsm.ActiveStateName);
            // These three clicks remove switcher-lamp, lamp-ammeter and ammeter-resistor. The next
            // three build switcher-ammeter-lamp-resistor, which reaches S3.
            CircuitScene.Wire(switcher.CleatB, lamp.CleatA);
            CircuitScene.Wire(lamp.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, resistor.CleatA);
            CircuitScene.Wire(switcher.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, lamp.CleatA);
            CircuitScene.Wire(lamp.CleatB, resistor.CleatA);
            Assert.Equal("S3", fsm.ActiveStateName);

            first.enabled = false;
            var second = new GameObject("L0822_2").AddComponent<L0822_Stage2_Controller>();
            var fsm2 = CircuitScene.Steps(second.gameObject,
                (new L0822_Stage2_Actions { Controller = second, CurrentOption = L0822_Stage2_Actions.Option.FirstMake, OnFirstMakeEvent = new FsmEvent("A") }, "A"),
                (new L0822_Stage2_Actions { Controller = second, CurrentOption = L0822_Stage2_Actions.Option.SecondMake, OnSecondMakeEvent = new FsmEvent("B") }, "B"),
                (new L0822_Stage2_Actions { Controller = second, CurrentOption = L0822_Stage2_Actions.Option.ThirdMake, OnThirdMakeEvent = new FsmEvent("C") }, "C"));
            EngineHost.Step();
            // These two clicks take the ammeter out of the loop, the voltmeter goes across the
            // lamp, and switcher.B-lamp.A closes the loop without the ammeter: 4 V on the lamp.
            CircuitScene.Wire(switcher.CleatB, ammeter.CleatA);
            CircuitScene.Wire(ammeter.CleatB, lamp.CleatA);
            CircuitScene.Wire(lamp.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, lamp.CleatB);
            CircuitScene.Wire(switcher.CleatB, lamp.CleatA);
            Assert.Equal("S1", fsm2.ActiveStateName);
            Assert.Equal("U = 4 В ", GUIManager.Instance.TextInfoSecond.label.text);
            // The voltmeter leaves the lamp and goes across the resistor: 2 V.
            CircuitScene.Wire(lamp.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, lamp.CleatB);
            CircuitScene.Wire(resistor.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, resistor.CleatB);
            Assert.Equal("S2", fsm2.ActiveStateName);
            Assert.Equal("U = 2 В ", GUIManager.Instance.TextInfoSecond.label.text);
            // This removes resistor.A-voltmeter.A and adds lamp.A-voltmeter.A, so the voltmeter
            // spans lamp.A to resistor.B, across both parts: 6 V.
            CircuitScene.Wire(resistor.CleatA, voltmeter.CleatA);
            CircuitScene.Wire(lamp.CleatA, voltmeter.CleatA);
            Assert.Equal("S3", fsm2.ActiveStateName);
            Assert.Equal("U = 6 В ", GUIManager.Instance.TextInfoSecond.label.text);
        }
    }

    // Job 24: the 08.23 lab (branched circuit): a resistor and the ammeter in series with a lamp and a second resistor
    // side by side, the voltmeter across the pair; the lab takes the first stage and the voltmeter shows the lamp's voltage.
    public class BranchedCircuitLabTests
    {
        [Fact]
        public void L0823AcceptsTheBranchedCircuitWithTheVoltmeterAcrossTheBranches()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            // The two resistor configs are 2 and 4 ohm, and the lamp is 4 ohm.
            var playground = CircuitScene.Build(
                ammeters: new[] { new PlaygroundConfigurator.AmpermeterConfig() },
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 6 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 4, RatedPower = 9 } },
                resistors: new[] { new PlaygroundConfigurator.ResistorConfig { Resistance = 2 }, new PlaygroundConfigurator.ResistorConfig { Resistance = 4 } },
                switchers: new[] { new PlaygroundConfigurator.SwitcherConfig() },
                voltmeters: new[] { new PlaygroundConfigurator.VoltmeterConfig() });
            EngineHost.Run(2);
            playground.IsActived = playground.IsSwitcherEnable = true;
            var controller = new GameObject("L0823").AddComponent<L0823_Controller>();
            var fsm = CircuitScene.Steps(controller.gameObject,
                (new L0823_Actions { Controller = controller, CurrentOption = L0823_Actions.Option.FirstMake, OnFirstMakeEvent = new FsmEvent("A") }, "A"));
            EngineHost.Step();

            // Elements are taken and placed one at a time, because the second resistor only
            // reaches the palette after the first is placed.
            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, -0.3f);
            var resistor = CircuitScene.InPalette<ResistorBehaviour>();
            CircuitScene.DragOnto(resistor, 0, -0.35f);
            var branch = CircuitScene.InPalette<ResistorBehaviour>();
            CircuitScene.DragOnto(branch, 0.1f, 0.1f);
            var ammeter = CircuitScene.InPalette<AmpermeterBehaviour>();
            CircuitScene.DragOnto(ammeter, 0.3f, -0.3f);
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            CircuitScene.DragOnto(lamp, 0.3f, 0.2f);
            var switcher = CircuitScene.InPalette<SwitcherBehaviour>();
            CircuitScene.DragOnto(switcher, -0.3f, 0.3f);
            var voltmeter = CircuitScene.InPalette<VoltmeterBehaviour>();
            CircuitScene.DragOnto(voltmeter, -0.1f, 0.1f);
            // The loop runs battery-2 ohm resistor-ammeter-lamp-switcher, and is closed at once.
            CircuitScene.Loop(battery, resistor, ammeter, lamp, switcher);
            CircuitScene.MouseClick(switcher.Handle);
            // The 4 ohm branch joins ammeter.B to switcher.A, in parallel with the lamp; the lab
            // still waits.
            CircuitScene.Wire(ammeter.CleatB, branch.CleatA);
            CircuitScene.Wire(branch.CleatB, switcher.CleatA);
            Assert.Equal("S0", fsm.ActiveStateName);
            // With the voltmeter across the same two nodes, the lab accepts the build.
            CircuitScene.Wire(ammeter.CleatB, voltmeter.CleatA);
            CircuitScene.Wire(voltmeter.CleatB, switcher.CleatA);
            Assert.Equal("S1", fsm.ActiveStateName);
            // The lamp's 4 ohm in parallel with 4 ohm is 2 ohm, plus 2 ohm in series makes 4 ohm:
            // 6 / 4 = 1.5 A. Across the pair, 1.5 A * 2 ohm = 3 V.
            Assert.Equal("I = 1.5 A ", GUIManager.Instance.TextInfoOne.label.text);
            Assert.Equal("U = 3 В ", GUIManager.Instance.TextInfoSecond.label.text);
        }
    }

    // Job 23: the board's short-circuit reaction (Playground.ShortCircuit, which the connection manager calls when the
    // solver gives up on a shorted circuit): every placed element throws three sparks (Effects/demoEffect, 0.1 s apart,
    // each gone after its life) and all wires are taken away.
    public class ShortCircuitTests
    {
        [Fact]
        public void AShortCircuitSparksAtEveryElementAndTakesTheWiresAway()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // The same 4 V, 4 ohm battery and lamp as the wiring test.
            var playground = CircuitScene.Build(
                batteries: new[] { new PlaygroundConfigurator.BatteryConfig { Voltage = 4 } },
                lamps: new[] { new PlaygroundConfigurator.LampConfig { Resistance = 4, RatedPower = 8 } });
            EngineHost.Run(2);
            playground.IsActived = true;
            var battery = CircuitScene.InPalette<BatteryBehaviour>();
            var lamp = CircuitScene.InPalette<LampBehaviour>();
            CircuitScene.DragOnto(battery, -0.3f, 0);
            CircuitScene.DragOnto(lamp, 0.3f, 0);
            // Loop(battery, lamp) wires battery.A-lamp.A and lamp.B-battery.B, which closes the
            // loop.
            CircuitScene.Loop(battery, lamp);
            Assert.True(playground.IsRunnning);

            // ShortCircuit is called directly rather than reached through a real short.
            playground.ShortCircuit();
            // With 0.03 per step, eight steps cover 0.24, past the third spark of each element at
            // 0.2.
            EngineHost.Run(8, 0.03f);
            var sparks = Object.FindObjectsOfType<Sparks>();
            // Two placed elements times three sparks each gives 6.
            Assert.Equal(6, sparks.Length);
            // Three sparks sit at the lamp's position, and the other three at the battery's.
            Assert.Equal(3, sparks.Count(s => s.transform.position == lamp.transform.position));
            Assert.Empty(playground.PlaygroundConnectionManager.AllConnections);
            Assert.Empty(Object.FindObjectsOfType<UltimateRope>());
            // Twelve more steps bring the total to 0.6, by which time every spark is expected to
            // be gone.
            EngineHost.Run(12, 0.03f);
            Assert.Empty(Object.FindObjectsOfType<Sparks>());
        }
    }
}
