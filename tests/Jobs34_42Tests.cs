/*
 * Runs xUnit scenarios for the lab scenes of jobs 34 to 42. Each test builds its scene by hand,
 * fills the fields the scene's components read, then advances frames and feeds clicks, keys, drags
 * and mouse positions through EngineHost. PlayMaker FSMs built with Lab.Fsm check that each lab's
 * actions fire their events and copy values into FSM variables. Every test starts with
 * EngineHost.Reset, and some call it again mid-test to build a fresh scene. Lab.Timer supplies the
 * four-digit timer that several scenes share. The assertions follow the order of the steps, so
 * each check depends on the frames and input that came before it.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Jobs34_42
{

// Job 34: the first-class lever as its lab scene holds it: weights clicked fly onto the selected arm's hook,
// Tab switches arms, arrow keys move a chain along the arm; the arm tilts toward the heavier moment and
// the FSM's CheckEqulibrium action fires once the moments match.
public class Job34LeversTests
{
    /// <summary>
    /// Builds one lever arm under the Arms object with a MeshRenderer, a Lerp and a ClickOnObject.
    /// Both arms come from here, so the left and right arms carry the same components.
    /// </summary>
    static GameObject Arm(string name, Transform parent)
    {
        var arm = new GameObject(name);
        arm.transform.parent = parent;
        arm.AddComponent<MeshRenderer>();
        arm.AddComponent<Lerp>();
        arm.AddComponent<ClickOnObject>();
        return arm;
    }

    /// <summary>
    /// Builds weight i under the dumbbells at local (i, -1, 0), so weights 1 and 2 sit one unit
    /// apart. Its hook is a child 0.1 below it. The lever field is set so a click on the weight can
    /// reach this lever.
    /// </summary>
    static LeverWeight Weight(FirstClassLever lever, int i)
    {
        var w = new GameObject("Weight" + i).AddComponent<LeverWeight>();
        w.transform.parent = lever.dumbbels.transform;
        w.transform.localPosition = new Vector3(i, -1f, 0f);
        w.lever = lever;
        w.linkagePoint = new GameObject("hook").transform;
        w.linkagePoint.parent = w.transform;
        w.linkagePoint.localPosition = new Vector3(0f, -0.1f, 0f);
        return w;
    }

    [Fact]
    public void WeightsTabAndArrowsBalanceTheLever()
    {
        EngineHost.Reset();
        // The KeyHandler lives on its own object named GUI; the Tab and arrow presses later in the
        // test go through the scene with it present.
        new GameObject("GUI").AddComponent<KeyHandler>();
        var root = new GameObject("FirstClassLever");
        var lever = root.AddComponent<FirstClassLever>();
        lever.Arms = new GameObject("Arms");
        lever.Arms.transform.parent = root.transform;
        lever.LeftArm = Arm("LeftArm", lever.Arms.transform);
        lever.RightArm = Arm("RightArm", lever.Arms.transform);
        lever.chains = new GameObject("Chains");
        lever.dumbbels = new GameObject("Dumbbels");
        // An array with zero entries, not null: this lever has no weight colliders to manage.
        lever.weightsColliders = new BoxCollider[0];
        // Twelve orienteers mark the hook spots, six on each side of the pivot. For i < 6 the x is
        // (i - 6) · 0.2, giving -1.2 to -0.2. For i ≥ 6 it is (i - 5) · 0.2, giving 0.2 to 1.2.
        // Index 3 is at -0.6, three steps left of the pivot; this is the spot the first weight is
        // checked against.
        lever.orienteers = new Transform[12];
        for (int i = 0; i < 12; i++)
        {
            lever.orienteers[i] = new GameObject("o" + i).transform;
            lever.orienteers[i].position = new Vector3((i < 6 ? i - 6 : i - 5) * 0.2f, 0f, 0f);
        }
        // The lineage gets both arrows, a center object and two text meshes; its left text is read
        // at the end of the test and must show the new shoulder length.
        var lineage = new GameObject("Lineage").AddComponent<LeverLineage>();
        lineage.lever = lever;
        lineage.leftArrow = new GameObject("LeftArrow").AddComponent<LineageArrow>();
        lineage.rightArrow = new GameObject("RightArrow").AddComponent<LineageArrow>();
        lineage.leftArrow.lever = lineage.rightArrow.lever = lever;
        lineage.centerArrow = new GameObject("Center");
        lineage.textLeft = new GameObject("TL").AddComponent<TextMesh>();
        lineage.textRight = new GameObject("TR").AddComponent<TextMesh>();
        lever.lineage = lineage;
        // Weights 1 and 2 are the only loads in the scene; one goes to each arm.
        var w1 = Weight(lever, 1);
        var w2 = Weight(lever, 2);

        var fsm = new GameObject("LeverFSM").AddComponent<PlayMakerFSM>().Fsm;
        // The equilibrium check runs with everyFrame on, so it re-tests the moments every frame
        // rather than once. BALANCED is its only way out of Check.
        fsm.AddState("Check", new FirstClassLeverAction
        {
            leverObject = root, currentOption = FirstClassLeverAction.Options.CheckEqulibrium,
            equlibriumEvent = new FsmEvent("BALANCED"), everyFrame = true
        });
        fsm.AddState("Balanced");
        fsm.AddTransition("Check", "BALANCED", "Balanced");
        // The test expects the FSM to be in Check after this step (asserted further down), so the
        // first state added is the one the FSM starts in.
        EngineHost.Step();

        // Left arm is current at start (shoulder 3): the first weight lands on its hook.
        EngineHost.Click(w1.gameObject);
        // Thirty frames let the weight travel to the hook. Its x is then compared with
        // orienteers[3] (-0.6) to 3 decimals.
        EngineHost.Run(30);
        Assert.Equal(1, lever.GetLeftChainWeightCount());
        Assert.Equal(lever.orienteers[3].position.x, w1.transform.position.x, 3);

        // Tab selects the right arm (shoulder 2); the second weight goes there: moments 3 to 2 tilt left.
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.Click(w2.gameObject);
        // The 300 frames give the arm's Lerp time to settle. Only the right count is checked here;
        // the left still holds w1.
        EngineHost.Run(300);
        Assert.Equal(1, lever.GetRightChainWeightCount());
        // The moments differ (1 × 3 on the left, 1 × 2 on the right), so the everyFrame check has
        // not fired BALANCED.
        Assert.Equal("Check", fsm.ActiveStateName);
        // The tilted arm must lie within 1° of 120° about x; level is 90°, checked at the end.
        Assert.InRange(Quaternion.Angle(lever.Arms.transform.localRotation, Quaternion.Euler(120f, 0f, 0f)), 0f, 1f);

        // Back to the left arm; the right arrow shortens it to 2: balance, level arm, lineage shows 2.
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyDown(KeyCode.RightArrow);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.RightArrow);
        // The key is released without a separate step; the 300 frames that follow cover both the
        // release and the arm's return to level.
        EngineHost.Run(300);
        // The left shoulder going from 3 to 2 makes the moments 1 × 2 and 1 × 2. Equal moments
        // send BALANCED and level the arm.
        Assert.Equal(2, lever.LeftShoulderLenght);
        Assert.Equal("2", lineage.textLeft.text);
        Assert.Equal("Balanced", fsm.ActiveStateName);
        Assert.InRange(Quaternion.Angle(lever.Arms.transform.localRotation, Quaternion.Euler(90f, 0f, 0f)), 0f, 1f);
    }

    // The second-class lever: two weights hung on the chain drag the arm down, the right arrow moves the chain
    // to clutch 3; Tab selects the gauge (at clutch 6), the up arrow lifts it until the arm is level; the FSM
    // waits for the loss and the return of balance, then reads F2 = 2 x 3 / 6 and saves the measurement.
    [Fact]
    public void GaugeLiftsTheLoadedSecondClassLeverToBalance()
    {
        EngineHost.Reset();
        // The GUI is cleared first. The test then requires GUIManager.Instance to exist again
        // before any lever object is built.
        GuiPrefabTests.ForgetGui();
        Assert.NotNull(GUIManager.Instance);
        var root = new GameObject("SecondClassLever");
        var lever = root.AddComponent<SecondClassLever>();
        // The arm is a child of the root and carries its own Lerp. The lever gets that Lerp as
        // armLerp to drive the arm's tilt.
        lever.arm = new GameObject("Arm").transform;
        lever.arm.parent = root.transform;
        lever.arm.gameObject.AddComponent<MeshRenderer>();
        lever.armLerp = lever.arm.gameObject.AddComponent<Lerp>();
        // The pivot orienteer sits at the root's origin, so the clutch distances below are also
        // their distances from the pivot.
        lever.angleOrienteer1 = new GameObject("Pivot").transform;
        lever.angleOrienteer1.parent = root.transform;
        // Ten clutches sit along the arm's local x at 0.1 · (i + 1), from 0.1 up to 1.0. The chain
        // ends on clutchs[2] (0.3) and the gauge starts on clutchs[5] (0.6). So the asserted ratio
        // is 0.6 / 0.3 = 2 and F2 = 2 weights · 0.3 / 0.6 = 1.
        lever.clutchs = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            lever.clutchs[i] = new GameObject("Clutch" + i).transform;
            lever.clutchs[i].parent = lever.arm;
            lever.clutchs[i].localPosition = new Vector3(0.1f * (i + 1), 0f, 0f);
        }
        // The gauge slides along its stand's z (the arm's direction, from the far end toward the pivot).
        var stand = new GameObject("Stand").transform;
        stand.parent = root.transform;
        // Euler(0, -90, 0) turns the stand's local z onto world -x, pointing from the arm's far
        // end back toward the pivot.
        stand.localRotation = Quaternion.Euler(0f, -90f, 0f);
        var gauge = new GameObject("Dynamometr").AddComponent<LeverDynamometr>();
        gauge.transform.parent = stand;
        gauge.transform.localRotation = Quaternion.identity;
        // The gauge is placed in world space on clutchs[5], the sixth clutch.
        gauge.transform.position = lever.clutchs[5].position;
        gauge.gameObject.AddComponent<MeshRenderer>();
        lever.dynamoLerp = gauge.gameObject.AddComponent<Lerp>();
        // The gauge's Lerp starts disabled. Selecting the gauge with Tab must turn it on, which is
        // asserted after the Tab press.
        lever.dynamoLerp.enabled = false;
        gauge.arrow = new GameObject("Arrow").transform;
        gauge.lever = lever;
        lever.dynamometr = gauge;
        // The dynamometer hook sits at the gauge's own origin with no rotation, so it moves
        // exactly with the gauge.
        lever.dynamometerPoint = new GameObject("Hook").transform;
        lever.dynamometerPoint.parent = gauge.transform;
        lever.dynamometerPoint.localPosition = Vector3.zero;
        lever.dynamometerPoint.localRotation = Quaternion.identity;
        lever.dumbbels = new GameObject("Dumbbels");
        lever.weightsColliders = new BoxCollider[0];
        // Two weights are set up the same way as the Weight helper does for the first-class lever,
        // but linked to this second-class lever.
        var weights = new LeverWeight[2];
        for (int i = 0; i < 2; i++)
        {
            weights[i] = new GameObject("Weight" + i).AddComponent<LeverWeight>();
            weights[i].transform.parent = lever.dumbbels.transform;
            weights[i].transform.localPosition = new Vector3(i, -1f, 0f);
            weights[i].lever = lever;
            weights[i].linkagePoint = new GameObject("hook").transform;
            weights[i].linkagePoint.parent = weights[i].transform;
            weights[i].linkagePoint.localPosition = new Vector3(0f, -0.1f, 0f);
        }
        // The chain marker starts at local x 0.1, the position of clutchs[0]. Its arrow is a
        // separate child of the arm.
        var marker = new GameObject("ChainMarker").AddComponent<SecondLeverLineage>();
        marker.transform.parent = lever.arm;
        marker.transform.localPosition = new Vector3(0.1f, 0f, 0f);
        marker.lever = lever;
        marker.arrow = new GameObject("ChainArrow");
        marker.arrow.transform.parent = lever.arm;

        var fsm = Lab.Fsm("LeverFSM");
        // F2, F2s and ratio are taken from the FSM's variables so the Read state's outputs can be
        // checked after it runs.
        var f2 = fsm.Variables.GetFsmFloat("F2");
        var f2Text = fsm.Variables.GetFsmString("F2s");
        var ratio = fsm.Variables.GetFsmFloat("ratio");
        // NONE has no transition. If no measurement was saved, the FSM stays in Check and the
        // final "Saved" assertion fails.
        var none = new FsmEvent("NONE");
        fsm.AddState("WaitLoad", new SecondClassLeverAction
        {
            leverObject = root, currentOption = SecondClassLeverAction.Options.WaitDisBalanced, onDisBalancedEvent = new FsmEvent("LOADED")
        });
        fsm.AddState("WaitLevel", new SecondClassLeverAction
        {
            leverObject = root, currentOption = SecondClassLeverAction.Options.WaitBalanced, onBalancedEvent = new FsmEvent("LEVEL")
        });
        // Read holds three actions: read the gauge once (everyFrame off), compute the length
        // ratio, and save the measurement. A PlayMaker state sends FINISHED once every action in
        // it has finished, which leads on to Check. The ratio's string output is a fresh FsmString
        // because only the float is checked.
        fsm.AddState("Read",
            new SecondClassLeverAction { leverObject = root, currentOption = SecondClassLeverAction.Options.DynamoNewtons, dynamoNewtons = f2, dynamoNewtonsStr = f2Text, everyFrame = false },
            new SecondClassLeverAction { leverObject = root, currentOption = SecondClassLeverAction.Options.LenghtProportion, lenghtProportion = ratio, lenghtProportionStr = new FsmString() },
            new SecondClassLeverAction { leverObject = root, currentOption = SecondClassLeverAction.Options.SaveMeasurement });
        fsm.AddState("Check", new SecondClassLeverAction
        {
            leverObject = root, currentOption = SecondClassLeverAction.Options.CheckExistCurrentMeasurement,
            existMeasurement = new FsmEvent("SAVED"), notExistMeasurement = none
        });
        fsm.AddState("Saved");
        fsm.AddTransition("WaitLoad", "LOADED", "WaitLevel");
        fsm.AddTransition("WaitLevel", "LEVEL", "Read");
        fsm.AddTransition("Read", "FINISHED", "Check");
        fsm.AddTransition("Check", "SAVED", "Saved");
        // After the first step nothing hangs on the arm, so the lever must report equilibrium.
        // WaitLoad keeps waiting for that to change.
        EngineHost.Step();
        Assert.True(lever.IsEquilibrium);

        // Each click gets 30 frames to move its weight. Both weights end under the same parent,
        // whose LeverChain counts 2, and the gauge stays unfixed.
        EngineHost.Click(weights[0].gameObject);
        EngineHost.Run(30);
        EngineHost.Click(weights[1].gameObject);
        EngineHost.Run(30);
        Assert.False(gauge.Fix);
        Assert.Same(weights[0].transform.parent, weights[1].transform.parent);
        Assert.Equal(2, weights[0].transform.parent.GetComponent<LeverChain>().GetWeightCount());
        // Two separate right-arrow presses move the chain from index 0 to index 2. The following
        // 60 frames let the loaded arm drop to -40° or below, which sends LOADED, so the FSM now
        // waits in WaitLevel.
        EngineHost.KeyDown(KeyCode.RightArrow);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.RightArrow);
        EngineHost.Step();
        EngineHost.KeyDown(KeyCode.RightArrow);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.RightArrow);
        EngineHost.Run(60);
        Assert.Equal(2, lever.GetChainPosition());
        Assert.True(lever.CurrentAngle <= -40f);
        Assert.Equal("WaitLevel", fsm.ActiveStateName);

        // Tab switches the lever's work state to the dynamometer and enables the gauge's Lerp; the
        // up arrow then moves the gauge.
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        Assert.Equal(SecondClassLever.WorkState.Dynamo, lever.workState);
        Assert.True(lever.dynamoLerp.enabled);
        EngineHost.KeyDown(KeyCode.UpArrow);
        // The up arrow stays held until the FSM leaves WaitLevel. The cap of 100 steps keeps the
        // test from looping forever if balance never comes.
        for (int i = 0; i < 100 && fsm.ActiveStateName == "WaitLevel"; i++)
        {
            EngineHost.Step();
        }
        EngineHost.KeyUp(KeyCode.UpArrow);
        // Two more frames let Read finish and Check send SAVED.
        EngineHost.Run(2);
        Assert.Equal("Saved", fsm.ActiveStateName);
        Assert.InRange(lever.CurrentAngle, -2f, 2f);
        // With the chain on clutchs[2] and the gauge on clutchs[5], balance gives F2 = 2 · 0.3 /
        // 0.6 = 1. Its string is "1" and the ratio is 2.
        Assert.Equal(1f, f2.Value);
        Assert.Equal("1", f2Text.Value);
        Assert.Equal(2f, ratio.Value);
        // The needle's rotation for the 1 N reading is compared exactly, as a whole quaternion.
        Assert.Equal(Quaternion.Euler(0f, 0f, 288f), gauge.arrow.localRotation);

        // The chain marker dragged along the arm to clutch 4 takes the chain there.
        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("Board").AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.01f);
        var view = cam.GetComponent<Camera>();
        // The marker is dragged in 5 steps from its own screen position to the screen position of
        // clutchs[3].
        EngineHost.Drag(marker.gameObject, view.WorldToScreenPoint(marker.transform.position), view.WorldToScreenPoint(lever.clutchs[3].position), 5);
        // Index 3 is clutchs[3], the fourth clutch, at 0.4 along the arm.
        Assert.Equal(3, lever.GetChainPosition());
    }
}

    /// <summary>
    /// Builders shared by the job tests: the four-digit timer and a bare PlayMaker FSM.
    /// </summary>
    static class Lab
    {
        // A seven-segment timer as the labs' ModernTimer prefab holds it: four digits of 11 pieces.
        public static ModernTimer Timer()
        {
            // Each of the four digits gets an array of 11 fresh GameObjects as its pieces. The
            // digits are assigned in order MinuteOne, MinuteTwo, SecondOne, SecondTwo.
            var timer = new GameObject("Timer").AddComponent<ModernTimer>();
            ModernTimerNumber[] digits = new ModernTimerNumber[4];
            for (int d = 0; d < 4; d++)
            {
                digits[d] = new ModernTimerNumber { pieces = new GameObject[11] };
                for (int i = 0; i < 11; i++)
                {
                    digits[d].pieces[i] = new GameObject("piece");
                }
            }
            timer.MinuteOne = digits[0];
            timer.MinuteTwo = digits[1];
            timer.SecondOne = digits[2];
            timer.SecondTwo = digits[3];
            return timer;
        }

        public static Fsm Fsm(string name)
        {
            // Each call puts a PlayMakerFSM on a new GameObject with the given name and returns
            // its Fsm, ready for states and transitions.
            return new GameObject(name).AddComponent<PlayMakerFSM>().Fsm;
        }
    }

    // Job 35: rolling timing: the body passing the start trigger starts the timer, the finish trigger stops
    // it; ForceOfValue (FSM) turns the time and the path into the acceleration and end speed.
    public class Job35RollingTimingTests
    {
        [Fact]
        public void TriggersTimeTheFallAndForceOfValueGivesAcceleration()
        {
            EngineHost.Reset();
            // Two trigger slabs, 1 × 0.1 × 1, sit 1 unit apart on y: start at 0 and finish at -1.
            var start = new GameObject("ColliderVerticalStartTrigger").AddComponent<BoxCollider>();
            start.isTrigger = true;
            start.size = new Vector3(1f, 0.1f, 1f);
            var finish = new GameObject("ColliderVerticalFinishTrigger").AddComponent<BoxCollider>();
            finish.isTrigger = true;
            finish.size = new Vector3(1f, 0.1f, 1f);
            finish.transform.position = new Vector3(0f, -1f, 0f);
            // The ball starts at the origin inside the start slab. Its Rigidbody uses default
            // settings, so it falls under gravity. The CollisionBox on it carries the timer.
            var ball = new GameObject("Ball");
            ball.AddComponent<SphereCollider>().radius = 0.05f;
            ball.AddComponent<Rigidbody>();
            var box = ball.AddComponent<CollisionBox>();
            box.timer = Lab.Timer();

            // Sixty steps of 0.02 s give 1.2 s, far more than the fall needs.
            EngineHost.Run(60, 0.02f);
            // Free fall over 1 m (less the ball and trigger sizes): about 0.43 s.
            Assert.InRange(box.time, 0.38f, 0.48f);
            // The timer has to show exactly the time the CollisionBox recorded.
            Assert.Equal(box.time, box.timer.CurrentTime);

            var fsm = Lab.Fsm("Calc");
            var a = fsm.Variables.GetFsmFloat("a");
            var v = fsm.Variables.GetFsmFloat("v");
            var time = fsm.Variables.GetFsmFloat("time");
            // The time variable is never set by the test, so the check that follows shows
            // ForceOfValue fills it from the timed run. S is the 0.9 path.
            fsm.AddState("Calc", new ForceOfValue { time = time, a = a, v = v, S = 0.9f });
            fsm.AddState("Done");
            fsm.AddTransition("Calc", "FINISHED", "Done");
            // A single step is enough: the action finishes at once and FINISHED moves the FSM to
            // Done.
            EngineHost.Step(0.02f);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.Equal(box.time, time.Value);
            Assert.InRange(a.Value, 8f, 11.5f);
            // The end speed must equal a · time to 4 decimals, as for motion from rest with
            // constant acceleration.
            Assert.Equal(a.Value * time.Value, v.Value, 4);
        }
    }

    // Job 36: heater efficiency: closing the key swings the meters and starts the timer, the mercury rises
    // to the set temperature, then P = UI, Q = c m (t - t0), n = Q / (P r); the FSM action pulls the values.
    public class Job36HeaterEfficiencyTests
    {
        [Fact]
        public void HeatingRunComputesEfficiencyAndTheActionPullsIt()
        {
            EngineHost.Reset();
            // The heater gets a key, mercury, two meter arrows and the shared timer. resetObject
            // is set so the first step puts the scene in its starting state.
            var heater = new GameObject("Heater").AddComponent<AnimationElectricScript>();
            heater.electricKey = new GameObject("Key");
            heater.mercury = new GameObject("Mercury");
            heater.arrowA = new GameObject("ArrowA");
            heater.arrowV = new GameObject("ArrowV");
            heater.timer = Lab.Timer();
            heater.speedMercury = 0.01f;
            heater.resetObject = true;
            EngineHost.Step(0.02f);
            // Right after the reset the shown temperature is the starting "21".
            Assert.Equal("21", heater.ConvertOnlinetemperature());

            // Setting animationKey starts the run. 600 steps of 0.02 s give 12 s, enough for the
            // mercury to reach "32".
            heater.animationKey = true;
            EngineHost.Run(600, 0.02f);
            Assert.Equal("32", heater.ConvertOnlinetemperature());
            // The key's local y must reach 88° to within 0 decimals, the closed position.
            Assert.Equal(88f, heater.electricKey.transform.localEulerAngles.y, 0);
            Assert.Equal(1200f, heater.P);
            Assert.Equal(6930f, heater.Q, 1);
            // The timer runs from the closed key: 5 s, then 45 mercury steps of 0.1 s.
            Assert.InRange(heater.r, 9.3f, 9.8f);
            // The efficiency must equal Q / (P · r) to 5 decimals, using the heater's own P, Q and
            // r.
            Assert.Equal(heater.Q / (heater.P * heater.r), heater.n, 5);

            var fsm = Lab.Fsm("Values");
            var n = fsm.Variables.GetFsmFloat("n");
            var t = fsm.Variables.GetFsmInt("t");
            // Every output the action writes gets an FsmFloat or FsmString. Only n and t are kept,
            // so the test can compare them with the heater.
            fsm.AddState("Pull", new PullingValuesElectricScript
            {
                U = new FsmFloat(), I = new FsmFloat(), t0 = new FsmFloat(), P = new FsmFloat(), A = new FsmFloat(),
                Q = new FsmFloat(), n = n, r = new FsmFloat(), mWater = new FsmFloat(), t = t, tempWater = new FsmString()
            });
            EngineHost.Step(0.02f);
            Assert.Equal(heater.n, n.Value);
            // t is an int variable and takes the 32 the heater shows.
            Assert.Equal(32, t.Value);
        }
    }

    // Job 37: the 09.02 pendulum run through its FSM actions (hold the sphere, swing ten times, read the
    // period), and the 09.04 damped pendulum giving g from twenty swings.
    public class Job37PendulumsTests
    {
        /// <summary>
        /// Builds a pendulum of type T. The dot sphere sits 1.6 below the rope's pivot, and a free
        /// sphere is added. Type.GetField finds only public fields, so T must have public fields
        /// named rope, sphere, dotSphere and timer; a missing one makes GetField return null and
        /// SetValue throw.
        /// </summary>
        static T Pendulum<T>(string name) where T : MonoBehaviour
        {
            var go = new GameObject(name);
            var rope = new GameObject("Rope");
            rope.transform.parent = go.transform;
            var dot = new GameObject("DotSphere");
            dot.transform.parent = rope.transform;
            dot.transform.localPosition = new Vector3(0f, -1.6f, 0f);
            T engine = go.AddComponent<T>();
            var fields = typeof(T);
            fields.GetField("rope").SetValue(engine, rope);
            fields.GetField("sphere").SetValue(engine, new GameObject("Sphere"));
            fields.GetField("dotSphere").SetValue(engine, dot);
            fields.GetField("timer").SetValue(engine, Lab.Timer());
            return engine;
        }

        [Fact]
        public void SwingsAreTimedAndGiveThePeriodAndG()
        {
            EngineHost.Reset();
            var engine = Pendulum<Lab_09_02_Engine>("L0902");
            var fsm = Lab.Fsm("L0902FSM");
            var T = fsm.Variables.GetFsmFloat("T");
            var V = fsm.Variables.GetFsmFloat("V");
            var time = fsm.Variables.GetFsmFloat("time");
            // DelaySphere holds the sphere and then sends DELAYED, Animate swings it and then
            // sends SWUNG, and GetValuesLab0902 copies the results into time, T and V.
            fsm.AddState("Delay", new IXDETO.L0902.L0902Actions
            {
                Type = IXDETO.L0902.L0902Actions.ActionType.DelaySphere, Target = engine.gameObject, OnSphereDelayed = new FsmEvent("DELAYED")
            });
            fsm.AddState("Swing", new IXDETO.L0902.L0902Actions
            {
                Type = IXDETO.L0902.L0902Actions.ActionType.Animate, Target = engine.gameObject, OnAnimationFinish = new FsmEvent("SWUNG")
            });
            fsm.AddState("Values", new GetValuesLab0902 { _time = time, _T = T, _V = V });
            fsm.AddState("Done");
            fsm.AddTransition("Delay", "DELAYED", "Swing");
            fsm.AddTransition("Swing", "SWUNG", "Values");
            fsm.AddTransition("Values", "FINISHED", "Done");

            // 40 steps of 0.02 s (0.8 s) is only enough to get through the delay; the FSM must be
            // in Swing.
            EngineHost.Run(40, 0.02f);
            Assert.Equal("Swing", fsm.ActiveStateName);
            // Another 16 s of steps lets the ten swings finish and the values be read.
            EngineHost.Run(800, 0.02f);
            Assert.Equal("Done", fsm.ActiveStateName);
            // When the swing is over, the sphere rests back on the dot at the rope's end.
            Assert.Equal(engine.sphere.transform.position, engine.dotSphere.transform.position);
            Assert.True(time.Value > 0f);
            // T is time / 10 and V is 10 / time, so a 12 s run would give T = 1.2 and V ≈ 0.833.
            Assert.Equal(time.Value / 10f, T.Value, 5);
            Assert.Equal(10f / time.Value, V.Value, 4);

            // A second run starts from the full amplitude again and is timed the same way.
            fsm.AddTransition("Done", "AGAIN", "Swing");
            fsm.Event("AGAIN");
            EngineHost.Run(800, 0.02f);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.Equal(time.Value / 10f, T.Value, 5);

            var damped = Pendulum<L09_04Engine>("L0904");
            // With the script's default speed 0.1 the swing dies out after 11 crossings and never counts 20.
            damped.speed = 0.2f;
            // Setting goAnimationRope starts the damped swing; 1000 steps of 0.02 s give 20 s.
            damped.goAnimationRope = true;
            EngineHost.Run(1000, 0.02f);
            Assert.True(damped.t > 0f);
            Assert.Equal(damped.t / 10f, damped.T, 5);
            // g must match 4π² · 0.16 / T² to 2 decimals. For example, T = 0.8 gives 39.48 · 0.16
            // / 0.64 ≈ 9.87.
            Assert.Equal(4f * Mathf.PI * Mathf.PI * 0.16f / (damped.T * damped.T), damped.g, 2);
            var fsm4 = Lab.Fsm("L0904FSM");
            var g = fsm4.Variables.GetFsmFloat("g");
            // Only the g output is kept; the time and T outputs get throwaway FsmFloats.
            fsm4.AddState("Values", new GetValuesLab0904 { _time = new FsmFloat(), _T = new FsmFloat(), _g = g });
            EngineHost.Step(0.02f);
            Assert.Equal(damped.g, g.Value);
        }
    }

    // Job 38: 09.17 radiation: the gun's ray reaches the dosimeter directly, then through paper and lead
    // (arrow keys switch the shield); the dosimeter reads the weakened power, the FSM action pulls it;
    // 09.20: the next-spectrum command shows the next gas on the spectroscope and the board.
    public class Job38DistanceRadiationSpectraTests
    {
        /// <summary>
        /// Builds a shield plate 0.1 thick along x and 2 × 2 across, at the given x, so a ray
        /// running along x crosses it.
        /// </summary>
        static BoxCollider Plate(string name, float x)
        {
            var plate = new GameObject(name).AddComponent<BoxCollider>();
            plate.size = new Vector3(0.1f, 2f, 2f);
            plate.transform.position = new Vector3(x, 0f, 0f);
            return plate;
        }

        [Fact]
        public void ShieldsWeakenTheRayTheDosimeterReads()
        {
            EngineHost.Reset();
            // From left to right: gun at the origin, paper at x 2, lead at x 2.5, dosimeter at x
            // 5. The laser is told about every piece the ray can meet.
            var gun = new GameObject("Gun").AddComponent<GunLogic>();
            gun.particledObject = new GameObject("Particles");
            var paper = Plate("Paper", 2f);
            var lead = Plate("Plumbum", 2.5f);
            var dosimeter = Plate("dosimetr", 5f).gameObject.AddComponent<DozimetrLogic>();
            var engine = new GameObject("L09_17").AddComponent<L09_17Engine>();
            engine.planePaper = paper.gameObject;
            engine.planePlumbum = lead.gameObject;
            engine.dozimetrLogic = dosimeter;
            dosimeter.gunLogicObject = gun;
            dosimeter.mainEngine = engine;
            dosimeter.textDoseRadiation = new GameObject("Dose").AddComponent<TextMesh>();
            var laser = new GameObject("DotRayCast").AddComponent<RayCastLazer>();
            laser.gunLogicObject = gun;
            laser.paperLogicObject = paper.gameObject.AddComponent<PaperLogic>();
            laser.plumbumLogicObject = lead.gameObject.AddComponent<PlumbumLogic>();
            laser.dozimetrLogicObject = dosimeter;
            // Both shields start inactive, so the first reading is the direct ray.
            paper.gameObject.SetActive(false);
            lead.gameObject.SetActive(false);

            gun.activateAlphaRay = true;
            EngineHost.Run(2);
            Assert.True(gun.particledObject.activeSelf);
            // The direct ray must read 100, in both the value and the dose text.
            Assert.Equal(100, dosimeter.dozimetrValue);
            Assert.Equal("100", dosimeter.textDoseRadiation.text);

            // One right-arrow press turns the paper shield on. The 40 frames let the reading
            // settle between 80 and 95 and be stored in the paper slot.
            EngineHost.KeyDown(KeyCode.RightArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.RightArrow);
            EngineHost.Run(40);
            Assert.True(paper.gameObject.activeSelf);
            Assert.InRange(dosimeter.dozimetrValue, 80, 95);
            Assert.Equal(dosimeter.dozimetrValue, dosimeter.paperDozimerValue);

            // The left arrow takes the paper off. The reading then lands in the lead slot, and the
            // only bound checked on it is 0 to 90.
            EngineHost.KeyDown(KeyCode.LeftArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.LeftArrow);
            EngineHost.Run(40);
            Assert.False(paper.gameObject.activeSelf);
            Assert.InRange(dosimeter.dozimetrValue, 0, 90);
            Assert.Equal(dosimeter.dozimetrValue, dosimeter.plumbumDozimetrValue);

            var fsm = Lab.Fsm("DosimeterFSM");
            var value = fsm.Variables.GetFsmInt("dose");
            // The pull action reads the dosimeter from the named GameObject and writes the current
            // reading into an int variable.
            fsm.AddState("Pull", new PullingValuesL09_17 { dozimetrFSM = dosimeter.gameObject, valueNormalDozimetr = value });
            EngineHost.Step();
            Assert.Equal(dosimeter.dozimetrValue, value.Value);

            // The spectroscope and board each get a MeshRenderer so their material textures can be
            // read. Ar and H are 1 × 1 textures that are only compared by reference.
            var spectra = new GameObject("L09_20").AddComponent<L09_20Engine>();
            spectra.spector = new GameObject("Spector");
            spectra.spector.AddComponent<MeshRenderer>();
            spectra.board = new GameObject("Board");
            spectra.board.AddComponent<MeshRenderer>();
            spectra.Ar = new Texture2D(1, 1);
            spectra.H = new Texture2D(1, 1);
            // One step after activateNextTexture is set, both the spectroscope and the board must
            // show H as _MainTex.
            spectra.activateNextTexture = true;
            EngineHost.Step();
            Assert.Same(spectra.H, spectra.spector.GetComponent<Renderer>().material.GetTexture("_MainTex"));
            Assert.Same(spectra.H, spectra.board.GetComponent<Renderer>().material.GetTexture("_MainTex"));
        }
    }

    // Job 38, 09.12 distance: the end electrode follows the mouse marker along its parent's X; the dimension
    // lines (sticks and the two-sided arrow copied from their templates) span the electrodes and the label
    // shows the scaled distance.
    public class Job38DistanceTests
    {
        /// <summary>
        /// The object is made inactive before ArrowSetPosition is added. Unity holds back a
        /// component's Awake and OnEnable on an inactive GameObject, so they run only at
        /// SetActive(true), after StartPos and EndPos are set. EndPos sits 1 unit along local x
        /// from StartPos.
        /// </summary>
        static ArrowSetPosition Arrow(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            var arrow = go.AddComponent<ArrowSetPosition>();
            arrow.StartPos = new GameObject("Start").transform;
            arrow.StartPos.parent = go.transform;
            arrow.EndPos = new GameObject("End").transform;
            arrow.EndPos.parent = go.transform;
            arrow.EndPos.localPosition = new Vector3(1f, 0f, 0f);
            go.SetActive(true);
            return arrow;
        }

        [Fact]
        public void ElectrodeFollowsTheMarkerAndTheLabelShowsTheDistance()
        {
            EngineHost.Reset();
            var plate = new GameObject("Plate").transform;
            // Both electrodes are children of a plate at z = 1. The start electrode sits at the
            // plate's origin.
            plate.position = new Vector3(0f, 0f, 1f);
            var start = new GameObject("Electrode1").transform;
            start.parent = plate;
            start.localPosition = Vector3.zero;
            var end = new GameObject("Electrode2").transform;
            end.parent = plate;
            var follow = end.gameObject.AddComponent<L0912_SetLocalPositionOfTarget>();
            follow.MarkerToDistance = new GameObject("MouseMarker").transform;
            // The marker is the only input the end electrode follows.
            follow.MarkerToDistance.position = new Vector3(0f, 3f, 5f);
            var show = new GameObject("Distance").AddComponent<L0912_ShowDistance>();
            show.StickOrigin = Arrow("Stick");
            show.TwoSideArrowOrigin = Arrow("TwoSideArrow");
            show.TextWithShadowOrigin = new GameObject("Text").AddComponent<TextMesh>();
            show.StartPoint = start;
            show.EndPoint = end;
            // With a scale of 0.1, the 5-unit gap between the electrodes is shown as 0.5.
            show.DistanceScale = 0.1f;

            EngineHost.Run(3);
            // After three frames the end electrode is 5 units along the plate's x, and GetDistance
            // gives 5 · 0.1 = 0.5.
            Assert.Equal(new Vector3(5f, 0f, 1f), end.position);
            Assert.Equal(0.5f, show.GetDistance());
            // The label is found as a TextMesh other than the template. The test assumes there is
            // exactly one; with none, label stays null and the next line throws.
            TextMesh label = null;
            foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            {
                if (text != show.TextWithShadowOrigin)
                {
                    label = text;
                }
            }
            Assert.Equal("0.5", label.text);
            // The label's x is 2.5, halfway along the 5-unit span.
            Assert.Equal(new Vector3(2.5f, 1f, 0f), label.transform.position);
            var arrows = UnityEngine.Object.FindObjectsOfType<ArrowSetPosition>();
            // The five ArrowSetPosition objects are the two active templates plus three copies.
            // The checks pin one copy to the span (0,0,0)–(5,0,0) and one to (5,0,1)–(5,0,-0.1).
            Assert.Equal(5, arrows.Length);
            Assert.Contains(arrows, a => a.StartPos.position == new Vector3(0f, 0f, 0f) && a.EndPos.position == new Vector3(5f, 0f, 0f));
            Assert.Contains(arrows, a => a.StartPos.position == new Vector3(5f, 0f, 1f) && a.EndPos.position == new Vector3(5f, 0f, -0.1f));
        }
    }

    // Job 40: optics: a light source's ray meets a mirror, which makes a reflected child source; that ray
    // runs on to the wall; each ray's line ends where it hits.
    public class Job40OpticsTests
    {
        [Fact]
        public void MirrorReflectsTheRayOntoTheWall()
        {
            EngineHost.Reset();
            var source = new GameObject("LightSource").AddComponent<LightSource>();
            source.DirectionTransform = new GameObject("Dir").transform;
            // The source is at the origin and its direction transform at (1,0,0), so the ray runs
            // along +x.
            source.DirectionTransform.position = new Vector3(1f, 0f, 0f);
            source.StartTrasform = source.transform;
            source.WaveLenghts = new[] { 570f };
            var mirror = new GameObject("Mirror");
            mirror.AddComponent<BoxCollider>().size = new Vector3(0.1f, 2f, 2f);
            mirror.AddComponent<LIOMirror>();
            // The mirror is 0.1 thick in its local x and turned 45° about y, at x = 3. A ray along
            // +x reflects onto +z.
            mirror.transform.position = new Vector3(3f, 0f, 0f);
            mirror.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.size = new Vector3(2f, 2f, 0.1f);
            // The wall is 0.1 thick in z, centred at z = 3, so its near face is at z = 2.95.
            wall.transform.position = new Vector3(3f, 0f, 3f);

            EngineHost.Run(3);
            // The colour that goes with the single 570 wavelength is compared exactly.
            Assert.Equal(new Color(0f, 1f, 0.5f), source.LightColor);
            var child = source.transform.GetChild(0).GetComponent<LightSource>();
            // The reflected source is the first child of the source; its direction must be within
            // 1e-4 of +z.
            Assert.InRange(Vector3.Distance(new Vector3(0f, 0f, 1f), child.Direction), 0f, 1e-4f);
            var ends = new System.Collections.Generic.List<Vector3>();
            foreach (var line in UnityEngine.Object.FindObjectsOfType<LineRenderer>())
            {
                ends.Add(line.GetPosition(1));
            }
            // Two line renderers: the source's line ends on the mirror at (3, 0, 0), and the
            // child's line ends on the wall face at (3, 0, 2.95).
            Assert.Equal(2, ends.Count);
            Assert.Contains(ends, e => Vector3.Distance(e, new Vector3(3f, 0f, 0f)) < 0.1f);
            Assert.Contains(ends, e => Vector3.Distance(e, new Vector3(3f, 0f, 2.95f)) < 0.1f);

            // The mirror taken away: the child source goes and the ray runs on.
            UnityEngine.Object.Destroy(mirror);
            EngineHost.Run(2);
            Assert.Equal(0, source.transform.childCount);

            // Two facing mirrors with a lens between: each bounce and pass is a level shallower, so a depth-4 ray ends
            // after four child sources instead of making one more every frame.
            EngineHost.Reset();
            // The count of 5 relies on the Reset leaving no earlier LightSource in the scene.
            source = Source(new Vector3(1f, 0f, 0f));
            // Depth 4 allows four generations of child sources, so the scene settles at 1 + 4 = 5
            // sources.
            source.RecursionDepth = 4;
            foreach (float x in new[] { -3f, 3f })
            {
                var face = new GameObject("Mirror");
                face.AddComponent<BoxCollider>().size = new Vector3(0.1f, 2f, 2f);
                face.AddComponent<LIOMirror>();
                face.transform.position = new Vector3(x, 0f, 0f);
            }
            var lens = new GameObject("Lens");
            lens.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.1f);
            lens.AddComponent<LIOLens>().N2Coeff = 1.5f;
            lens.transform.position = new Vector3(1.5f, 0f, 0f);
            // Turned 90° about y, the lens is thin along x, so the ray along x crosses it at x =
            // 1.5 on every pass between the mirrors at ±3.
            lens.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            EngineHost.Run(30);
            Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<LightSource>().Length);

            // The prism's inside face (n2 = 1/1.5) turns a ray meeting it at 30° out to 48.6°: sin B = sin A · n1 / n2.
            EngineHost.Reset();
            // The direction (0.5, 0, √0.75) is 30° off z, the normal of the thin prism plate at z
            // = 2. The ray reaches the plate at x = 2 · tan 30° ≈ 1.15, inside its half-width of
            // 2. sin 30° · 1 / (1/1.5) = 0.75, and asin 0.75 ≈ 48.59°, which falls inside the
            // 48.5–48.7 window.
            source = Source(new Vector3(0.5f, 0f, Mathf.Sqrt(0.75f)));
            var prism = new GameObject("Prism");
            prism.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.1f);
            prism.AddComponent<LIOPrism>().N2Coeff = 1f / 1.5f;
            prism.GetComponent<LIOPrism>().PrismINOUTType = LIOPrism.PrismType.In;
            prism.transform.position = new Vector3(0f, 0f, 2f);
            EngineHost.Run(3);
            Vector3 exit = source.transform.GetChild(0).GetComponent<LightSource>().Direction;
            Assert.InRange(Mathf.Atan2(exit.x, exit.z) * Mathf.Rad2Deg, 48.5f, 48.7f);

            // A ray meeting the lens (n2 = 1.5) steeply is bent toward the lens's normal: sin B = sin A · n1 / n2.
            EngineHost.Reset();
            // The direction (√0.75, 0, 0.5) is 60° off z. It reaches z = 2 at x = 2 · tan 60° ≈
            // 3.46, inside the lens's half-width of 5. By the formula, sin B = 0.866 / 1.5 ≈
            // 0.577, about 35.3°; the assertion only asks for a unit vector bent to between 1° and
            // 59°.
            source = Source(new Vector3(Mathf.Sqrt(0.75f), 0f, 0.5f));
            lens = new GameObject("Lens");
            lens.AddComponent<BoxCollider>().size = new Vector3(10f, 4f, 0.1f);
            lens.AddComponent<LIOLens>().N2Coeff = 1.5f;
            lens.transform.position = new Vector3(0f, 0f, 2f);
            EngineHost.Run(3);
            exit = source.transform.GetChild(0).GetComponent<LightSource>().Direction;
            Assert.Equal(1f, exit.magnitude, 4);
            Assert.InRange(Mathf.Atan2(exit.x, exit.z) * Mathf.Rad2Deg, 1f, 59f);
        }

        /// <summary>
        /// Builds a source at the origin aimed at the given point. Unlike the first scenario it
        /// sets no wavelengths.
        /// </summary>
        static LightSource Source(Vector3 direction)
        {
            var source = new GameObject("LightSource").AddComponent<LightSource>();
            source.StartTrasform = source.transform;
            source.DirectionTransform = new GameObject("Dir").transform;
            source.DirectionTransform.position = direction;
            return source;
        }
    }

    // Job 41: induction: the N magnet is lowered into the coil; entering the trigger swings the galvanometer
    // arrow to the set angle, PullValuesCoilEngine reads it; drawing the magnet out brings the arrow back.
    public class Job41InductionTests
    {
        [Fact]
        public void MagnetInCoilSwingsTheArrowAndBack()
        {
            EngineHost.Reset();
            var coil = new GameObject("Coil").AddComponent<СoilEngine>();
            // Every public GameObject field of the coil engine gets a fresh object named after the
            // field. The magnet is then given a parent, a collider, a kinematic body and the
            // trigger script.
            foreach (var f in typeof(СoilEngine).GetFields())
            {
                if (f.FieldType == typeof(GameObject))
                {
                    f.SetValue(coil, new GameObject(f.Name));
                }
            }
            coil.magnet.transform.parent = coil.transform;
            coil.magnet.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            // The kinematic Rigidbody lets the magnet's collider report trigger contacts while the
            // coil engine moves it by transform.
            coil.magnet.AddComponent<Rigidbody>().isKinematic = true;
            coil.magnet.AddComponent<TriggerClass>().coilEngine = coil;
            var trigger = new GameObject("EnterArrowAnimationTrigger").AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(0.3f, 0.4f, 0.3f);
            trigger.transform.position = new Vector3(-0.88f, 0.3f, 0.05f);
            EngineHost.Step();
            // After one step the coil has shown text2 and hidden magnet2.
            Assert.True(coil.text2.activeSelf);
            Assert.False(coil.magnet2.activeSelf);

            // angleRage is the target swing. Setting animationN lowers the N magnet, and 120
            // frames bring it to local y between 0.38 and 0.44.
            coil.angleRage = 20f;
            coil.animationN = true;
            EngineHost.Run(120);
            Assert.InRange(coil.magnet.transform.localPosition.y, 0.38f, 0.44f);
            // localEulerAngles returns 0 to 360, so a positive swing reads directly, here 21°.
            Assert.Equal(21f, coil.arrow.transform.localEulerAngles.z, 2);
            var fsm = Lab.Fsm("CoilFSM");
            var angle = fsm.Variables.GetFsmFloat("angle");
            fsm.AddState("Pull", new PullValuesCoilEngine { angleValue = angle });
            EngineHost.Step();
            // The pull action reports the 20 target, not the 21 the needle shows.
            Assert.Equal(20f, angle.Value);

            // Drawing the magnet out zeroes angleRage. The needle reads 358.5°, so subtracting 360
            // recovers -1.5.
            coil.animationDragN = true;
            EngineHost.Run(120);
            Assert.Equal(0f, coil.angleRage);
            Assert.Equal(-1.5f, coil.arrow.transform.localEulerAngles.z - 360f, 2);

            // After a reset a zero target moves the needle one step and stops it; from a negative swing it brings
            // the needle back past zero.
            coil.resetObject = true;
            coil.angleBool = true;
            EngineHost.Run(60);
            Assert.Equal(-1.5f, coil.arrow.transform.localEulerAngles.z - 360f, 2);
            coil.angleRage = -20f;
            coil.angleBool = true;
            EngineHost.Run(60);
            coil.angleRage = 0f;
            coil.angleBool = true;
            EngineHost.Run(60);
            Assert.Equal(1.5f, coil.arrow.transform.localEulerAngles.z, 2);
        }
    }

    // Job 41, induction device: the magnet (moved as its stage animation would) going into the coil swings the
    // ammeter needle one way, shows the in-arrows and runs the field forward; standing brings the needle back
    // and fades the arrows; drawn out, the needle and arrows turn round; the two-magnet stage doubles the swing.
    public class Job41InductionDeviceTests
    {
        /// <summary>
        /// Builds an object with an Animation holding an empty clip for each name, so lookups like
        /// animation["Take 001"] and IsPlaying have named states to find.
        /// </summary>
        static GameObject Animated(string name, Transform parent, params string[] clips)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            var animation = go.AddComponent<Animation>();
            foreach (string clip in clips)
            {
                animation.AddClip(new AnimationClip(), clip);
            }
            return go;
        }

        /// <summary>
        /// Builds an object with a MeshRenderer, so it has a material and a renderer whose
        /// visibility can be checked.
        /// </summary>
        static GameObject Shown(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>
        /// Builds a wire with a "Take 001" clip and two in-arrows and two out-arrows, all tied to
        /// the given magnet.
        /// </summary>
        static InductionDeviceElectrons Wire(string name, InductionDeviceMagnet magnet)
        {
            var wire = Animated(name, null, "Take 001").AddComponent<InductionDeviceElectrons>();
            wire.magnet = magnet;
            wire.arrowsIn = new[] { Shown("In1", wire.transform), Shown("In2", wire.transform) };
            wire.arrowsOut = new[] { Shown("Out1", wire.transform), Shown("Out2", wire.transform) };
            return wire;
        }

        /// <summary>
        /// Moves the magnet by dy on y once per frame, stepping after each move, as its stage
        /// animation would. The magnet's speed then reads as |dy| per frame.
        /// </summary>
        static void Move(InductionDeviceMagnet magnet, float dy, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                magnet.transform.position += new Vector3(0f, dy, 0f);
                EngineHost.Step();
            }
        }

        [Fact]
        public void MagnetMovesInAndOutOfTheCoilDrivingNeedleArrowsAndField()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            var coil = new GameObject("Coil").transform;
            // The magnet carries the three stage clips the device switches between. It starts 2
            // above the coil; its orienteer is itself and its centre is the coil.
            var magnet = Animated("Magnet", null, "base_stage", "rotate_stage", "changing_speed_stage").AddComponent<InductionDeviceMagnet>();
            magnet.transform.position = new Vector3(0f, 2f, 0f);
            magnet.CENTER = coil;
            magnet.ORIENTEER = magnet.transform;
            magnet.magnetOne = new GameObject("MagnetOne");
            magnet.magnetOne.transform.parent = magnet.transform;
            magnet.magnetTwo = new GameObject("MagnetTwo");
            magnet.magnetTwo.transform.parent = magnet.transform;
            var device = new GameObject("InductionDevice").AddComponent<InductionDevice>();
            device.magnet = magnet;
            device.ammeter = new GameObject("Ammeter").AddComponent<InductionDeviceAMMeter>();
            device.ammeter.magnet = magnet;
            device.ammeter.arrow = new GameObject("Needle").transform;
            device.firstWire = Wire("Wire1", magnet);
            device.secondWire = Wire("Wire2", magnet);
            device.magneticField = new GameObject("Field").AddComponent<InductionDeviceMagneticField>();
            device.magneticField.magnet = magnet;
            device.magneticField.shellRenderer = Shown("Shell", device.magneticField.transform).GetComponent<MeshRenderer>();
            var part = Animated("FieldPart", device.magneticField.transform, "Take 001").AddComponent<InductionDeviceMagneticFieldPart>();
            part.arrows = new[] { Shown("FieldArrow", part.transform) };
            Shown("Reversed", part.arrows[0].transform);
            device.magneticField.parts = new[] { part };
            var lamp = new GameObject("Lamp").AddComponent<InductionDeviceLamp>();
            lamp.magnet = magnet;
            lamp.shines = new[] { Shown("Shine", lamp.transform) };
            EngineHost.Run(2);
            // The material is read once and kept, so the later alpha checks read that same
            // material object.
            var firstIn = device.firstWire.arrowsIn[0].GetComponent<MeshRenderer>().material;

            // In at 0.05 a frame: needle at -45 x (0.05 x 3) / 0.5, arrows in, field forward, lamp alight.
            Move(magnet, -0.05f, 20);
            Assert.Equal(InductionDeviceMagnet.Move.MOVE_IN, magnet.CurrentMove);
            Assert.Equal(0.05f, magnet.Speed, 4);
            Assert.Equal(-13.5f, device.ammeter.arrow.localEulerAngles.y - 360f, 2);
            Assert.True(device.firstWire.arrowsIn[0].activeSelf);
            Assert.False(device.firstWire.arrowsOut[0].activeSelf);
            Assert.Equal(1f, firstIn.color.a);
            // The wire plays at 0.25, the field part at 0.5 forward, and the lamp glow's alpha is
            // 0.175.
            Assert.Equal(0.25f, device.firstWire.GetComponent<Animation>()["Take 001"].speed, 4);
            Assert.Equal(0.5f, part.GetComponent<Animation>()["Take 001"].speed, 4);
            Assert.Equal(0.175f, lamp.shines[0].GetComponent<MeshRenderer>().material.GetColor("_TintColor").a, 4);

            // Standing: the needle returns, the arrows fade out.
            EngineHost.Run(20);
            Assert.Equal(InductionDeviceMagnet.Move.STANDING, magnet.CurrentMove);
            Assert.Equal(0f, device.ammeter.arrow.localEulerAngles.y, 2);
            Assert.Equal(0f, firstIn.color.a);

            // Out: needle the other way, out-arrows, field played backwards.
            Move(magnet, 0.05f, 20);
            Assert.Equal(13.5f, device.ammeter.arrow.localEulerAngles.y, 2);
            Assert.True(device.firstWire.arrowsOut[0].activeSelf);
            Assert.False(device.firstWire.arrowsIn[0].activeSelf);
            Assert.Equal(-0.5f, part.GetComponent<Animation>()["Take 001"].speed, 4);
            Assert.True(part.arrows[0].transform.GetChild(0).GetComponent<MeshRenderer>().enabled);

            // Two magnets: both shown, base animation running, the same motion swings the needle 22.5.
            EngineHost.Run(20);
            // The next stage shows the second magnet, starts base_stage and scales the field. The
            // same inward motion then gives -22.5 and a wire speed of 0.5.
            device.NextStage();
            Assert.True(magnet.magnetTwo.activeSelf);
            Assert.True(magnet.GetComponent<Animation>().IsPlaying("base_stage"));
            Assert.Equal(new Vector3(0.07f, 0.1f, 0.1f), device.magneticField.transform.localScale);
            Move(magnet, -0.05f, 20);
            Assert.Equal(-22.5f, device.ammeter.arrow.localEulerAngles.y - 360f, 2);
            Assert.Equal(0.5f, device.firstWire.GetComponent<Animation>()["Take 001"].speed, 4);
        }
    }

    // Job 42: Oersted demo 3: closing the switch starts the current (electrons, field rings) and turns the
    // compass needle north, the FSM's OnRun action follows; turning the battery reverses the current and
    // the needle; a click on a ring shows the field cylinder.
    public class Job42OerstedTests
    {
        /// <summary>
        /// Builds an electrons object with a "Take 001" clip, left inactive so the machine decides
        /// when it shows.
        /// </summary>
        static GameObject Animated(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Builds a clickable object, left inactive. The switch handle is turned back on right away
        /// so it can take the first click.
        /// </summary>
        static GameObject Clickable(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<ClickOnObject>();
            go.SetActive(false);
            return go;
        }

        [Fact]
        public void SwitchAndBatteryDriveCurrentAndCompass()
        {
            EngineHost.Reset();
            var machine = new GameObject("OerstedMachine3").AddComponent<OerstedMachine3>();
            machine.plusWireElectrons = Animated("PlusWire");
            machine.plusConductorElectrons = Animated("PlusConductor");
            machine.minusWireElectrons = Animated("MinusWire");
            machine.minusConductorElectrons = Animated("MinusConductor");
            machine.magneticFieldCircle1 = Clickable("Circle1");
            machine.magneticFieldCircle2 = Clickable("Circle2");
            machine.magneticFieldCilynder = Clickable("Cylinder");
            machine.switcher = new GameObject("Switcher").AddComponent<OerstedMachine2Switcher>();
            var handle = Clickable("Handle");
            handle.SetActive(true);
            handle.transform.parent = machine.switcher.transform;
            machine.battery = new GameObject("Battery").AddComponent<OerstedMachine2Battery>();
            machine.compass = new GameObject("Compass").AddComponent<OerstedMachine3Compass>();
            machine.compass.arrow = new GameObject("Arrow").transform;
            machine.compass.rotationPoint = machine.compass.transform;
            var fsm = Lab.Fsm("OerstedFSM");
            // The OnRun action waits for the machine to start and then sends RUN; the Running
            // state has no actions.
            fsm.AddState("Wait", new OerstedActions3 { oerstedMachine3GameObject = machine.gameObject, onRunEvent = new FsmEvent("RUN") });
            fsm.AddState("Running");
            fsm.AddTransition("Wait", "RUN", "Running");
            EngineHost.Step();

            // A click on the switch handle closes it. Sixty frames let the current start: the plus
            // electrons play, ring 1 shows, the cylinder stays hidden, and the needle reaches 0°.
            EngineHost.Click(handle);
            EngineHost.Run(60);
            Assert.True(machine.switcher.IsSwitched);
            Assert.Equal("Running", fsm.ActiveStateName);
            Assert.True(machine.plusWireElectrons.activeSelf);
            Assert.True(machine.plusWireElectrons.GetComponent<Animation>().isPlaying);
            Assert.True(machine.magneticFieldCircle1.activeSelf);
            Assert.False(machine.magneticFieldCilynder.activeSelf);
            Assert.Equal(0f, machine.compass.arrow.localEulerAngles.z, 2);

            // A click on the battery turns it to minus. The 90 frames cover the needle's half-turn
            // to 180° and ring 2's turn to Euler(0, -90, 90).
            EngineHost.Click(machine.battery.gameObject);
            EngineHost.Run(90);
            Assert.False(machine.battery.IsPlus);
            Assert.False(machine.plusWireElectrons.activeSelf);
            Assert.True(machine.minusConductorElectrons.activeSelf);
            Assert.Equal(180f, machine.compass.arrow.localEulerAngles.z, 2);
            Assert.InRange(Quaternion.Angle(Quaternion.Euler(0f, -90f, 90f), machine.magneticFieldCircle2.transform.localRotation), 0f, 0.1f);

            // No frame is run after this click: the cylinder has to be visible at once.
            EngineHost.Click(machine.magneticFieldCircle1);
            Assert.True(machine.magneticFieldCilynder.activeSelf);
        }
    }

    // Job 42, Oersted demo 2: the switch starts the current (electrons, field rings, iron filings ringed) and the
    // compass in the field turns across the wire, the FSM's OnRun action follows; the rheostat handle dragged
    // to its middle speeds the current and widens the rings; the battery turned reverses current and needle;
    // the Active action turns the machine's colliders off.
    public class Job42OerstedTwoTests
    {
        /// <summary>
        /// Builds an electrons or field-animation object under the machine with a "Take 001" clip,
        /// left inactive.
        /// </summary>
        static GameObject Animated(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Builds a clickable child of the given parent carrying a component of type T, and returns
        /// that component.
        /// </summary>
        static T Clickable<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<ClickOnObject>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void SwitchRheostatAndBatteryDriveTheFieldAndCompass()
        {
            EngineHost.Reset();
            // A tagged main camera at z = -10 is needed for the rheostat drag and for Camera.main
            // below.
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            var machine = new GameObject("OerstedMachine2").AddComponent<OerstedMachine2>();
            var t = machine.transform;
            machine.plusElectrons = Animated("PlusElectrons", t);
            machine.minusEletrons = Animated("MinusElectrons", t);
            machine.magneticFieldAnimObject = Animated("FieldAnim", t);
            machine.magneticFieldCircle1 = Clickable<OerstedMachine2FieldCircle>("Circle1", t);
            machine.magneticFieldCircle2 = Clickable<OerstedMachine2FieldCircle>("Circle2", t);
            machine.magneticFieldCilinders = Clickable<Transform>("Cylinders", t).gameObject;
            machine.magneticFieldCilinders.SetActive(false);
            machine.sysntheticPolar = new GameObject("Wire");
            machine.magneticField = new GameObject("Field").AddComponent<OerstedMachine2MagneticField>();
            machine.switcher = new GameObject("Switcher").AddComponent<OerstedMachine2Switcher>();
            machine.switcher.transform.parent = t;
            var handle = Clickable<Transform>("Handle", machine.switcher.transform).gameObject;
            machine.battery = new GameObject("Battery").AddComponent<OerstedMachine2Battery>();
            machine.battery.transform.parent = t;
            // The battery gets a collider so the final check can see the Active action turn it
            // off.
            machine.battery.gameObject.AddComponent<BoxCollider>();
            // The compass lies flat (its x-y plane horizontal) 2 units along x from the wire.
            machine.compass = new GameObject("compas").AddComponent<OerstedMachine2Compass>();
            machine.compass.transform.position = new Vector3(2f, 0f, 0f);
            machine.compass.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            machine.compass.arrow = new GameObject("Arrow").transform;
            machine.compass.arrow.parent = machine.compass.transform;
            machine.compass.arrow.localPosition = Vector3.zero;
            // The rail is 2 wide at y = -3, so its middle is x = 0. The handle starts 0.6 to the
            // right of the middle, a little in front of the rail at z = -0.1.
            var rail = new GameObject("Rheostat");
            rail.transform.position = new Vector3(0f, -3f, 0f);
            rail.AddComponent<BoxCollider>().size = new Vector3(2f, 0.5f, 0.1f);
            machine.rheostat = rail.AddComponent<OerstedMachine2Rheostat>();
            machine.rheostat.handle = new GameObject("RheostatHandle").AddComponent<OerstedMachine2RheostatHandle>();
            machine.rheostat.handle.transform.parent = rail.transform;
            machine.rheostat.handle.transform.localPosition = new Vector3(0.6f, 0f, -0.1f);
            machine.rheostat.handle.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.3f, 0.1f);
            machine.sawSheet = new GameObject("SawSheet").AddComponent<OerstedMachine2SawSheet>();
            machine.sawSheet.saw = new GameObject("Saw");
            // The saw sheet builds 100 filing copies under itself, checked through its child
            // count.
            machine.sawSheet.NUMBER_OF_SAWS = 100;
            var fsm = Lab.Fsm("OerstedFSM");
            fsm.AddState("Wait", new OerstedActions2 { oerstedMachine2GameObject = machine.gameObject, option = OerstedActions2.Option.OnRun, onRunEvent = new FsmEvent("RUN") });
            fsm.AddState("Running");
            // Off runs the Active action with oerstedActive false. It is reached only through OFF,
            // which the test fires at the end.
            fsm.AddState("Off", new OerstedActions2 { oerstedMachine2GameObject = machine.gameObject, option = OerstedActions2.Option.Active, oerstedActive = false });
            fsm.AddTransition("Wait", "RUN", "Running");
            fsm.AddTransition("Running", "OFF", "Off");
            EngineHost.Run(2);
            Assert.InRange(Vector3.Distance(machine.compass.arrow.forward, Vector3.right), 0f, 1e-3f);

            // Closing the switch: the plus electrons and the field animation play at ±0.7885, ring
            // 1 turns to Euler(-90, 0, 0), the needle turns to +z and the filings' FORCE is 11.
            EngineHost.Click(handle);
            EngineHost.Run(60);
            Assert.True(machine.switcher.IsSwitched);
            Assert.Equal("Running", fsm.ActiveStateName);
            Assert.True(machine.plusElectrons.activeSelf && machine.plusElectrons.GetComponent<Animation>().isPlaying);
            Assert.Equal(0.7885f, machine.plusElectrons.GetComponent<Animation>()["Take 001"].speed, 2);
            Assert.Equal(-0.7885f, machine.magneticFieldAnimObject.GetComponent<Animation>()["Take 001"].speed, 2);
            Assert.Equal(Quaternion.Euler(-90f, 0f, 0f), machine.magneticFieldCircle1.transform.localRotation);
            Assert.InRange(Vector3.Distance(machine.compass.arrow.forward, Vector3.forward), 0f, 1e-3f);
            Assert.Equal(11, machine.sawSheet.FORCE);
            Assert.Equal(100, machine.sawSheet.transform.childCount);

            // The handle dragged from near its end (factor 0.04) to the middle of the rail: factor 0.5.
            Camera camera = Camera.main;
            // The drag runs in 6 steps along the line z = -0.15, the handle's front face (z -0.1
            // minus half its 0.1 depth), from x 0.6 to the rail's middle at x 0.
            EngineHost.Drag(machine.rheostat.handle.gameObject, camera.WorldToScreenPoint(new Vector3(0.6f, -3f, -0.15f)),
                camera.WorldToScreenPoint(new Vector3(0f, -3f, -0.15f)), 6);
            EngineHost.Run(2);
            // At the middle the factor is 0.5. The electrons speed up to 1.25, ring 2 scales to
            // 1.5 and FORCE drops to 7.
            Assert.Equal(0.5f, machine.rheostat.FACTOR, 2);
            Assert.Equal(1.25f, machine.plusElectrons.GetComponent<Animation>()["Take 001"].speed, 2);
            Assert.Equal(1.5f, machine.magneticFieldCircle2.transform.localScale.x, 2);
            Assert.Equal(7, machine.sawSheet.FORCE);

            // The battery turned round: the minus electrons run, the rings and the needle turn over.
            EngineHost.Click(machine.battery.gameObject);
            EngineHost.Run(90);
            Assert.False(machine.battery.IsPlus);
            Assert.False(machine.plusElectrons.activeSelf);
            Assert.True(machine.minusEletrons.activeSelf);
            Assert.Equal(Quaternion.Euler(90f, 0f, 0f), machine.magneticFieldCircle1.transform.localRotation);
            Assert.InRange(Vector3.Distance(machine.compass.arrow.forward, Vector3.back), 0f, 1e-3f);

            // Both the click and the event act at once, with no frame run: the cylinders show, and
            // OFF disables the battery's collider.
            EngineHost.Click(machine.magneticFieldCircle1.gameObject);
            Assert.True(machine.magneticFieldCilinders.activeSelf);
            fsm.Event("OFF");
            Assert.False(machine.battery.GetComponent<Collider>().enabled);
        }
    }

    // Job 39: 08.25 magnets: the magnet dragged with the mouse brings its S pole into the car's N pole
    // trigger: the car is pulled toward it (the other pole's collider off); dragged away, the car stops;
    // turned round and brought back, like poles push the car away.
    public class Job39MagnetsTests
    {
        /// <summary>
        /// Builds a tagged 0.4 cube at local x under the parent. The tag is the pole name (N or S),
        /// and trigger decides whether it reports overlaps or blocks.
        /// </summary>
        static GameObject Part(string name, Transform parent, float x, string tag, bool trigger)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            go.tag = tag;
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(0.4f, 0.4f, 0.4f);
            box.isTrigger = trigger;
            return go;
        }

        [Fact]
        public void DraggedMagnetPullsThenPushesTheCar()
        {
            EngineHost.Reset();
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            var magnet = new GameObject("Magnet");
            // The magnet is centred at x -3 with N at -3.5 and S at -2.5. The car is at x 2 and
            // its N trigger at 1.5. The car's kinematic Rigidbody lets that child trigger report
            // contacts.
            magnet.transform.position = new Vector3(-3f, 0f, 0f);
            magnet.AddComponent<DragMagnetScript_L0825>();
            var north = Part("N_Dot", magnet.transform, -0.5f, "N", false);
            Part("S_Dot", magnet.transform, 0.5f, "S", false);
            var car = new GameObject("Car");
            car.transform.position = new Vector3(2f, 0f, 0f);
            car.AddComponent<Rigidbody>().isKinematic = true;
            new GameObject("DotN").transform.parent = car.transform;
            var logic = new GameObject("MainLogic").AddComponent<MainLogic_L0825>();
            logic.Mugnet = magnet;
            logic.Car = car;
            Part("PoleN", car.transform, -0.5f, "N", true).AddComponent<TriggerScript_l0825>().MainLogic = logic;
            Camera camera = Camera.main;
            EngineHost.Step();

            Vector3 from = camera.WorldToScreenPoint(magnet.transform.position);
            // Dragging the magnet to x 0.8 puts its S cube at 1.3, spanning 1.1–1.5. That overlaps
            // PoleN's 1.3–1.7, so unlike poles meet: Activate is on, EqualTag is off, and the
            // magnet's N collider is disabled.
            EngineHost.Drag(magnet, from, camera.WorldToScreenPoint(new Vector3(0.8f, 0f, 0f)), 5);
            EngineHost.Run(30);
            Assert.True(logic.Activate);
            Assert.False(logic.EqualTag);
            Assert.False(north.GetComponent<Collider>().enabled);
            // Thirty frames of attraction move the car from 2 to between 1.6 and 1.8.
            Assert.InRange(car.transform.position.x, 1.6f, 1.8f);

            // Dragging the magnet back to where it started ends the contact. One step later the N
            // collider is back on, and ten more frames leave the car exactly where it was.
            EngineHost.Drag(magnet, camera.WorldToScreenPoint(magnet.transform.position), from, 5);
            EngineHost.Step();
            Assert.False(logic.Activate);
            Assert.True(north.GetComponent<Collider>().enabled);
            float stopped = car.transform.position.x;
            EngineHost.Run(10);
            Assert.Equal(stopped, car.transform.position.x);

            magnet.AddComponent<UIScript_L0825>().RotateMagnet();
            // The magnet's centre goes to stopped - 1.2. A pole 0.5 from the centre on the car's
            // side is then at stopped - 0.7, within 0.2 of PoleN at stopped - 0.5, so the 0.4
            // cubes overlap. After the turn the poles match: EqualTag is on and the car moves away
            // (x grows).
            EngineHost.Drag(magnet, from, camera.WorldToScreenPoint(new Vector3(stopped - 1.2f, 0f, 0f)), 5);
            EngineHost.Run(10);
            Assert.True(logic.EqualTag);
            Assert.True(car.transform.position.x > stopped);
        }

        // The drop stage (GUILogic_L0825, Logic_L0825, LogicDragObject_L0825, Magnet_Logic, StageScript_L0825): the
        // stage action shows it; Next selects the second part; the held mouse over the board makes a copy of it
        // and sets it there; dropped on the cap it turns the magnet on, which joins it; Back clears the copy.
        [Fact]
        public void PartDroppedOnTheCapTurnsTheMagnetOn()
        {
            EngineHost.Reset();
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            var stageOne = new GameObject("StageOne");
            var stageTwo = new GameObject("StageTwo");
            stageTwo.SetActive(false);
            new GameObject("Quad");
            var board = new GameObject("Board");
            board.tag = "PlaneTakeRay";
            // The board, tagged PlaneTakeRay, is 0.1 thick at z = 1, so its front face is at z =
            // 0.95. The cap sits 1 below the mouse target and the magnet 1 above it, both at z =
            // 0.9.
            board.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 0.1f);
            board.transform.position = new Vector3(0f, 0f, 1f);
            var cap = new GameObject("Cap_Collider").AddComponent<BoxCollider>();
            cap.size = new Vector3(1f, 0.1f, 1f);
            cap.transform.position = new Vector3(-2f, -1f, 0.9f);
            var logic = new GameObject("Logic").AddComponent<Logic_L0825>();
            logic.Magnet = new GameObject("Magnet");
            logic.Magnet.AddComponent<Rigidbody>().isKinematic = true;
            logic.Magnet.transform.position = new Vector3(-2f, 1f, 0.9f);
            logic.MagnetLogic = logic.Magnet.AddComponent<Magnet_Logic>();
            logic.MagnetLogic.S_dot = logic.Magnet;
            var gui = new GameObject("GUILogic").AddComponent<GUILogic_L0825>();
            gui.MainLogic = logic;
            gui.ObjectDot = new GameObject("ObjectDot").transform;
            gui.ObjectDot.position = new Vector3(4f, 3f, 0.5f);
            gui.ArrayDragObject = new GameObject("DragObjects");
            // Eight parts, each with a collider, a kinematic body and drag logic, are children of
            // DragObjects in order Part0 to Part7.
            for (int i = 0; i < 8; i++)
            {
                var part = new GameObject("Part" + i);
                part.transform.parent = gui.ArrayDragObject.transform;
                part.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
                part.AddComponent<Rigidbody>().isKinematic = true;
                var drag = part.AddComponent<LogicDragObject_L0825>();
                drag.Cup = board;
                drag.MainLogic = logic;
            }
            var fsm = Lab.Fsm("StagesFSM");
            // The stage action hides stage one and shows stage two and the GUI. After one step the
            // magnet is still hidden.
            fsm.AddState("Stage2", new StageScript_L0825
            {
                StageOwn = stageOne, StageTwo = stageTwo, GUI = gui.gameObject,
                ActivateStageOwn = false, ActivateStageTwo = true, ActivateGUI = true
            });
            EngineHost.Step(0.02f);
            Assert.False(stageOne.activeSelf);
            Assert.True(stageTwo.activeSelf);
            Assert.False(logic.Magnet.activeSelf);

            // Next moves the selection from child 0 to child 1. Child 0 is hidden and child 1 is
            // shown.
            gui.NextMethod();
            Assert.Same(gui.ArrayDragObject.transform.GetChild(1).gameObject, logic.dragObject);
            Assert.True(logic.dragObject.activeSelf);
            Assert.False(gui.ArrayDragObject.transform.GetChild(0).gameObject.activeSelf);

            // The mouse is held over the board's front face at (-2, 0, 0.95) for two frames. The
            // copy, named "Part1#", appears within 0.15 of that point with a non-kinematic body
            // and is shared with the magnet logic.
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(-2f, 0f, 0.95f)));
            EngineHost.MouseDown(0);
            EngineHost.Run(2, 0.02f);
            EngineHost.MouseUp(0);
            GameObject copy = logic.moveObj;
            Assert.Equal("Part1#", copy.name);
            Assert.Same(copy, logic.MagnetLogic.moveObj);
            Assert.False(copy.GetComponent<Rigidbody>().isKinematic);
            Assert.InRange(Vector3.Distance(copy.transform.position, new Vector3(-2f, 0f, 0.95f)), 0f, 0.15f);

            // 0.8 s of falling is enough for the copy to drop the 1 unit onto the cap. The magnet
            // turns on and joins the copy by a SpringJoint to its Rigidbody.
            EngineHost.Run(40, 0.02f);
            Assert.True(logic.ActivateMagnet);
            Assert.True(logic.Magnet.activeSelf);
            Assert.Same(logic.Magnet.GetComponent<Rigidbody>(), copy.GetComponent<SpringJoint>().connectedBody);

            // After one step, Back has removed the copy and moved the selection back to child 0.
            gui.BackMethod();
            EngineHost.Step(0.02f);
            Assert.Null(GameObject.Find("Part1#"));
            Assert.Same(gui.ArrayDragObject.transform.GetChild(0).gameObject, logic.dragObject);
        }

        /// <summary>
        /// Builds a tagged 0.2 cube part with a kinematic body under the parent; only the tag tells
        /// the semiconductor apart.
        /// </summary>
        static GameObject Piece(string name, Transform parent, string tag)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.tag = tag;
            go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            go.AddComponent<Rigidbody>().isKinematic = true;
            return go;
        }

        // The parts stage (GUI_Script, MagnetLogic): Next copies the next part to the spawn point, Ready frees it
        // and shows the magnet, which follows the held mouse over the board; near the semiconductor it joins it
        // by a spring and carries it along; Reset takes the copy away and hides the magnet.
        [Fact]
        public void MagnetFollowsTheMouseAndCarriesTheSemiconductor()
        {
            EngineHost.Reset();
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            var gui = new GameObject("GUI_Script").AddComponent<GUI_Script>();
            gui.Button_Next = new GameObject("Next");
            gui.Button_Back = new GameObject("Back");
            gui.Button_Ready = new GameObject("Ready");
            gui.Button_Reset = new GameObject("Reset");
            gui.DragZoneOwn = new GameObject("DragZone1");
            gui.DragZoneTwo = new GameObject("DragZone2");
            gui.RespDot = new GameObject("RespDot");
            gui.RespDot.transform.position = new Vector3(0f, 0f, 1.8f);
            gui.DragObjects = new GameObject("DragObjects");
            // The part templates sit 20 below the scene, out of the way of the board, floor and
            // spawn point.
            gui.DragObjects.transform.position = new Vector3(0f, -20f, 0f);
            Piece("Wood", gui.DragObjects.transform, "Untagged");
            Piece("Silicon", gui.DragObjects.transform, "Semiconductor");
            var board = new GameObject("Board").AddComponent<BoxCollider>();
            board.size = new Vector3(10f, 10f, 0.1f);
            board.transform.position = new Vector3(0f, 0f, 2f);
            gui.PlantTakeRay = board;
            // The floor's top is at -0.15 + 0.05 = -0.1. A 0.2 part resting on it is centred at y
            // 0, within the ±0.05 checked after Ready.
            var floor = new GameObject("Floor").AddComponent<BoxCollider>();
            floor.size = new Vector3(10f, 0.1f, 10f);
            floor.transform.position = new Vector3(0f, -0.15f, 0f);
            gui.Magnet = new GameObject("Magnet");
            gui.Magnet.AddComponent<Rigidbody>().isKinematic = true;
            gui.Magnet.AddComponent<MagnetLogic>().MainLogic = gui;
            EngineHost.Step();
            Assert.False(gui.Magnet.activeSelf);
            Assert.False(gui.Button_Reset.activeSelf);

            // Next moves to the second piece (Silicon). Ready then spawns its copy at the spawn
            // point, shows the magnet and the Reset button, and hides Next.
            gui.ButtonNextLogic();
            gui.ButtonReadyLogic();
            Assert.Equal("Silicon(Clone)#", gui.CloneObj.name);
            Assert.Equal(gui.RespDot.transform.position, gui.CloneObj.transform.position);
            Assert.True(gui.Magnet.activeSelf && gui.Button_Reset.activeSelf && !gui.Button_Next.activeSelf);
            EngineHost.Run(30, 0.02f);
            Assert.InRange(gui.CloneObj.transform.position.y, -0.05f, 0.05f);

            // Held mouse: the magnet comes onto the part, then carries it up in small steps.
            Camera camera = Camera.main;
            // The held mouse points at (0, 0.3, 1.5). Within ten frames the magnet reaches the
            // part and joins it by a spring to the magnet's Rigidbody.
            EngineHost.SetMousePosition(camera.WorldToScreenPoint(new Vector3(0f, 0.3f, 1.5f)));
            EngineHost.MouseDown(0);
            EngineHost.Run(10, 0.02f);
            Assert.NotNull(gui.CloneObj.GetComponent<SpringJoint>());
            Assert.Same(gui.Magnet.GetComponent<Rigidbody>(), gui.CloneObj.GetComponent<SpringJoint>().connectedBody);
            // Twenty mouse targets step 0.05 up and 0.05 right at the board face, ending at (1,
            // 1.3, 1.95). Five frames are given to each step.
            for (int i = 1; i <= 20; i++)
            {
                EngineHost.SetMousePosition(camera.WorldToScreenPoint(new Vector3(0.05f * i, 0.3f + 0.05f * i, 1.95f)));
                EngineHost.Run(5, 0.02f);
            }
            EngineHost.MouseUp(0);
            EngineHost.Run(30, 0.02f);
            // The spring (1000, lightly damped) keeps the part swinging about the magnet, within the 0.5 reach.
            Assert.InRange(Vector3.Distance(gui.Magnet.transform.position, new Vector3(1f, 1.3f, 1.8f)), 0f, 0.1f);
            Assert.InRange(Vector3.Distance(gui.Magnet.transform.position, gui.CloneObj.transform.position), 0f, 0.3f);
            Assert.NotNull(gui.CloneObj.GetComponent<SpringJoint>());

            // Reset and one step: the magnet is hidden, the copy is gone and Next is shown again.
            gui.ButtonResetLogic();
            EngineHost.Step();
            Assert.False(gui.Magnet.activeSelf);
            Assert.Null(GameObject.Find("Silicon(Clone)#"));
            Assert.True(gui.Button_Next.activeSelf);
        }
    }
}
