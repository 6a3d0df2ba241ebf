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
    static GameObject Arm(string name, Transform parent)
    {
        var arm = new GameObject(name);
        arm.transform.parent = parent;
        arm.AddComponent<MeshRenderer>();
        arm.AddComponent<Lerp>();
        arm.AddComponent<ClickOnObject>();
        return arm;
    }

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
        new GameObject("GUI").AddComponent<KeyHandler>();
        var root = new GameObject("FirstClassLever");
        var lever = root.AddComponent<FirstClassLever>();
        lever.Arms = new GameObject("Arms");
        lever.Arms.transform.parent = root.transform;
        lever.LeftArm = Arm("LeftArm", lever.Arms.transform);
        lever.RightArm = Arm("RightArm", lever.Arms.transform);
        lever.chains = new GameObject("Chains");
        lever.dumbbels = new GameObject("Dumbbels");
        lever.weightsColliders = new BoxCollider[0];
        lever.orienteers = new Transform[12];
        for (int i = 0; i < 12; i++)
        {
            lever.orienteers[i] = new GameObject("o" + i).transform;
            lever.orienteers[i].position = new Vector3((i < 6 ? i - 6 : i - 5) * 0.2f, 0f, 0f);
        }
        var lineage = new GameObject("Lineage").AddComponent<LeverLineage>();
        lineage.lever = lever;
        lineage.leftArrow = new GameObject("LeftArrow").AddComponent<LineageArrow>();
        lineage.rightArrow = new GameObject("RightArrow").AddComponent<LineageArrow>();
        lineage.leftArrow.lever = lineage.rightArrow.lever = lever;
        lineage.centerArrow = new GameObject("Center");
        lineage.textLeft = new GameObject("TL").AddComponent<TextMesh>();
        lineage.textRight = new GameObject("TR").AddComponent<TextMesh>();
        lever.lineage = lineage;
        var w1 = Weight(lever, 1);
        var w2 = Weight(lever, 2);

        var fsm = new GameObject("LeverFSM").AddComponent<PlayMakerFSM>().Fsm;
        fsm.AddState("Check", new FirstClassLeverAction
        {
            leverObject = root, currentOption = FirstClassLeverAction.Options.CheckEqulibrium,
            equlibriumEvent = new FsmEvent("BALANCED"), everyFrame = true
        });
        fsm.AddState("Balanced");
        fsm.AddTransition("Check", "BALANCED", "Balanced");
        EngineHost.Step();

        // Left arm is current at start (shoulder 3): the first weight lands on its hook.
        EngineHost.Click(w1.gameObject);
        EngineHost.Run(30);
        Assert.Equal(1, lever.GetLeftChainWeightCount());
        Assert.Equal(lever.orienteers[3].position.x, w1.transform.position.x, 3);

        // Tab selects the right arm (shoulder 2); the second weight goes there: moments 3 to 2 tilt left.
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.Click(w2.gameObject);
        EngineHost.Run(300);
        Assert.Equal(1, lever.GetRightChainWeightCount());
        Assert.Equal("Check", fsm.ActiveStateName);
        Assert.InRange(Quaternion.Angle(lever.Arms.transform.localRotation, Quaternion.Euler(120f, 0f, 0f)), 0f, 1f);

        // Back to the left arm; the right arrow shortens it to 2: balance, level arm, lineage shows 2.
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyDown(KeyCode.RightArrow);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.RightArrow);
        EngineHost.Run(300);
        Assert.Equal(2, lever.LeftShoulderLenght);
        Assert.Equal("2", lineage.textLeft.text);
        Assert.Equal("Balanced", fsm.ActiveStateName);
        Assert.InRange(Quaternion.Angle(lever.Arms.transform.localRotation, Quaternion.Euler(90f, 0f, 0f)), 0f, 1f);
    }
}

    static class Lab
    {
        // A seven-segment timer as the labs' ModernTimer prefab holds it: four digits of 11 pieces.
        public static ModernTimer Timer()
        {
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
            var start = new GameObject("ColliderVerticalStartTrigger").AddComponent<BoxCollider>();
            start.isTrigger = true;
            start.size = new Vector3(1f, 0.1f, 1f);
            var finish = new GameObject("ColliderVerticalFinishTrigger").AddComponent<BoxCollider>();
            finish.isTrigger = true;
            finish.size = new Vector3(1f, 0.1f, 1f);
            finish.transform.position = new Vector3(0f, -1f, 0f);
            var ball = new GameObject("Ball");
            ball.AddComponent<SphereCollider>().radius = 0.05f;
            ball.AddComponent<Rigidbody>();
            var box = ball.AddComponent<CollisionBox>();
            box.timer = Lab.Timer();

            EngineHost.Run(60, 0.02f);
            // Free fall over 1 m (less the ball and trigger sizes): about 0.43 s.
            Assert.InRange(box.time, 0.38f, 0.48f);
            Assert.Equal(box.time, box.timer.CurrentTime);

            var fsm = Lab.Fsm("Calc");
            var a = fsm.Variables.GetFsmFloat("a");
            var v = fsm.Variables.GetFsmFloat("v");
            var time = fsm.Variables.GetFsmFloat("time");
            fsm.AddState("Calc", new ForceOfValue { time = time, a = a, v = v, S = 0.9f });
            fsm.AddState("Done");
            fsm.AddTransition("Calc", "FINISHED", "Done");
            EngineHost.Step(0.02f);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.Equal(box.time, time.Value);
            Assert.InRange(a.Value, 8f, 11.5f);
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
            var heater = new GameObject("Heater").AddComponent<AnimationElectricScript>();
            heater.electricKey = new GameObject("Key");
            heater.mercury = new GameObject("Mercury");
            heater.arrowA = new GameObject("ArrowA");
            heater.arrowV = new GameObject("ArrowV");
            heater.timer = Lab.Timer();
            heater.speedMercury = 0.01f;
            heater.resetObject = true;
            EngineHost.Step(0.02f);
            Assert.Equal("21", heater.ConvertOnlinetemperature());

            heater.animationKey = true;
            EngineHost.Run(600, 0.02f);
            Assert.Equal("32", heater.ConvertOnlinetemperature());
            Assert.Equal(88f, heater.electricKey.transform.localEulerAngles.y, 0);
            Assert.Equal(1200f, heater.P);
            Assert.Equal(6930f, heater.Q, 1);
            // The timer runs from the closed key: 5 s, then 45 mercury steps of 0.1 s.
            Assert.InRange(heater.r, 9.3f, 9.8f);
            Assert.Equal(heater.Q / (heater.P * heater.r), heater.n, 5);

            var fsm = Lab.Fsm("Values");
            var n = fsm.Variables.GetFsmFloat("n");
            var t = fsm.Variables.GetFsmInt("t");
            fsm.AddState("Pull", new PullingValuesElectricScript
            {
                U = new FsmFloat(), I = new FsmFloat(), t0 = new FsmFloat(), P = new FsmFloat(), A = new FsmFloat(),
                Q = new FsmFloat(), n = n, r = new FsmFloat(), mWater = new FsmFloat(), t = t, tempWater = new FsmString()
            });
            EngineHost.Step(0.02f);
            Assert.Equal(heater.n, n.Value);
            Assert.Equal(32, t.Value);
        }
    }

    // Job 37: the 09.02 pendulum run through its FSM actions (hold the sphere, swing ten times, read the
    // period), and the 09.04 damped pendulum giving g from twenty swings.
    public class Job37PendulumsTests
    {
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

            EngineHost.Run(40, 0.02f);
            Assert.Equal("Swing", fsm.ActiveStateName);
            EngineHost.Run(800, 0.02f);
            Assert.Equal("Done", fsm.ActiveStateName);
            Assert.Equal(engine.sphere.transform.position, engine.dotSphere.transform.position);
            Assert.True(time.Value > 0f);
            Assert.Equal(time.Value / 10f, T.Value, 5);
            Assert.Equal(10f / time.Value, V.Value, 4);

            var damped = Pendulum<L09_04Engine>("L0904");
            // With the script's default speed 0.1 the swing dies out after 11 crossings and never counts 20.
            damped.speed = 0.2f;
            damped.goAnimationRope = true;
            EngineHost.Run(1000, 0.02f);
            Assert.True(damped.t > 0f);
            Assert.Equal(damped.t / 10f, damped.T, 5);
            Assert.Equal(4f * Mathf.PI * Mathf.PI * 0.16f / (damped.T * damped.T), damped.g, 2);
            var fsm4 = Lab.Fsm("L0904FSM");
            var g = fsm4.Variables.GetFsmFloat("g");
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
            paper.gameObject.SetActive(false);
            lead.gameObject.SetActive(false);

            gun.activateAlphaRay = true;
            EngineHost.Run(2);
            Assert.True(gun.particledObject.activeSelf);
            Assert.Equal(100, dosimeter.dozimetrValue);
            Assert.Equal("100", dosimeter.textDoseRadiation.text);

            EngineHost.KeyDown(KeyCode.RightArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.RightArrow);
            EngineHost.Run(40);
            Assert.True(paper.gameObject.activeSelf);
            Assert.InRange(dosimeter.dozimetrValue, 80, 95);
            Assert.Equal(dosimeter.dozimetrValue, dosimeter.paperDozimerValue);

            EngineHost.KeyDown(KeyCode.LeftArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.LeftArrow);
            EngineHost.Run(40);
            Assert.False(paper.gameObject.activeSelf);
            Assert.InRange(dosimeter.dozimetrValue, 0, 90);
            Assert.Equal(dosimeter.dozimetrValue, dosimeter.plumbumDozimetrValue);

            var fsm = Lab.Fsm("DosimeterFSM");
            var value = fsm.Variables.GetFsmInt("dose");
            fsm.AddState("Pull", new PullingValuesL09_17 { dozimetrFSM = dosimeter.gameObject, valueNormalDozimetr = value });
            EngineHost.Step();
            Assert.Equal(dosimeter.dozimetrValue, value.Value);

            var spectra = new GameObject("L09_20").AddComponent<L09_20Engine>();
            spectra.spector = new GameObject("Spector");
            spectra.spector.AddComponent<MeshRenderer>();
            spectra.board = new GameObject("Board");
            spectra.board.AddComponent<MeshRenderer>();
            spectra.Ar = new Texture2D(1, 1);
            spectra.H = new Texture2D(1, 1);
            spectra.activateNextTexture = true;
            EngineHost.Step();
            Assert.Same(spectra.H, spectra.spector.GetComponent<Renderer>().material.GetTexture("_MainTex"));
            Assert.Same(spectra.H, spectra.board.GetComponent<Renderer>().material.GetTexture("_MainTex"));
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
            source.DirectionTransform.position = new Vector3(1f, 0f, 0f);
            source.StartTrasform = source.transform;
            source.WaveLenghts = new[] { 570f };
            var mirror = new GameObject("Mirror");
            mirror.AddComponent<BoxCollider>().size = new Vector3(0.1f, 2f, 2f);
            mirror.AddComponent<LIOMirror>();
            mirror.transform.position = new Vector3(3f, 0f, 0f);
            mirror.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            var wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.size = new Vector3(2f, 2f, 0.1f);
            wall.transform.position = new Vector3(3f, 0f, 3f);

            EngineHost.Run(3);
            Assert.Equal(new Color(0f, 1f, 0.5f), source.LightColor);
            var child = source.transform.GetChild(0).GetComponent<LightSource>();
            Assert.InRange(Vector3.Distance(new Vector3(0f, 0f, 1f), child.Direction), 0f, 1e-4f);
            var ends = new System.Collections.Generic.List<Vector3>();
            foreach (var line in UnityEngine.Object.FindObjectsOfType<LineRenderer>())
            {
                ends.Add(line.GetPosition(1));
            }
            Assert.Equal(2, ends.Count);
            Assert.Contains(ends, e => Vector3.Distance(e, new Vector3(3f, 0f, 0f)) < 0.1f);
            Assert.Contains(ends, e => Vector3.Distance(e, new Vector3(3f, 0f, 2.95f)) < 0.1f);

            // The mirror taken away: the child source goes and the ray runs on.
            UnityEngine.Object.Destroy(mirror);
            EngineHost.Run(2);
            Assert.Equal(0, source.transform.childCount);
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
            foreach (var f in typeof(СoilEngine).GetFields())
            {
                if (f.FieldType == typeof(GameObject))
                {
                    f.SetValue(coil, new GameObject(f.Name));
                }
            }
            coil.magnet.transform.parent = coil.transform;
            coil.magnet.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
            coil.magnet.AddComponent<Rigidbody>().isKinematic = true;
            coil.magnet.AddComponent<TriggerClass>().coilEngine = coil;
            var trigger = new GameObject("EnterArrowAnimationTrigger").AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(0.3f, 0.4f, 0.3f);
            trigger.transform.position = new Vector3(-0.88f, 0.3f, 0.05f);
            EngineHost.Step();
            Assert.True(coil.text2.activeSelf);
            Assert.False(coil.magnet2.activeSelf);

            coil.angleRage = 20f;
            coil.animationN = true;
            EngineHost.Run(120);
            Assert.InRange(coil.magnet.transform.localPosition.y, 0.38f, 0.44f);
            Assert.Equal(21f, coil.arrow.transform.localEulerAngles.z, 2);
            var fsm = Lab.Fsm("CoilFSM");
            var angle = fsm.Variables.GetFsmFloat("angle");
            fsm.AddState("Pull", new PullValuesCoilEngine { angleValue = angle });
            EngineHost.Step();
            Assert.Equal(20f, angle.Value);

            coil.animationDragN = true;
            EngineHost.Run(120);
            Assert.Equal(0f, coil.angleRage);
            Assert.Equal(-1.5f, coil.arrow.transform.localEulerAngles.z - 360f, 2);
        }
    }

    // Job 42: Oersted demo 3: closing the switch starts the current (electrons, field rings) and turns the
    // compass needle north, the FSM's OnRun action follows; turning the battery reverses the current and
    // the needle; a click on a ring shows the field cylinder.
    public class Job42OerstedTests
    {
        static GameObject Animated(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Animation>();
            go.SetActive(false);
            return go;
        }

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
            fsm.AddState("Wait", new OerstedActions3 { oerstedMachine3GameObject = machine.gameObject, onRunEvent = new FsmEvent("RUN") });
            fsm.AddState("Running");
            fsm.AddTransition("Wait", "RUN", "Running");
            EngineHost.Step();

            EngineHost.Click(handle);
            EngineHost.Run(60);
            Assert.True(machine.switcher.IsSwitched);
            Assert.Equal("Running", fsm.ActiveStateName);
            Assert.True(machine.plusWireElectrons.activeSelf);
            Assert.True(machine.plusWireElectrons.GetComponent<Animation>().isPlaying);
            Assert.True(machine.magneticFieldCircle1.activeSelf);
            Assert.False(machine.magneticFieldCilynder.activeSelf);
            Assert.Equal(0f, machine.compass.arrow.localEulerAngles.z, 2);

            EngineHost.Click(machine.battery.gameObject);
            EngineHost.Run(90);
            Assert.False(machine.battery.IsPlus);
            Assert.False(machine.plusWireElectrons.activeSelf);
            Assert.True(machine.minusConductorElectrons.activeSelf);
            Assert.Equal(180f, machine.compass.arrow.localEulerAngles.z, 2);
            Assert.InRange(Quaternion.Angle(Quaternion.Euler(0f, -90f, 90f), machine.magneticFieldCircle2.transform.localRotation), 0f, 0.1f);

            // The engine's mouse-up on the ring (EngineHost.Click would also send NGUI's OnPress: two toggles).
            machine.magneticFieldCircle1.SendMessage("OnMouseUp");
            Assert.True(machine.magneticFieldCilynder.activeSelf);
        }
    }

    // Job 39: 08.25 magnets: the magnet dragged with the mouse brings its S pole into the car's N pole
    // trigger: the car is pulled toward it (the other pole's collider off); dragged away, the car stops;
    // turned round and brought back, like poles push the car away.
    public class Job39MagnetsTests
    {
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
            EngineHost.Drag(magnet, from, camera.WorldToScreenPoint(new Vector3(0.8f, 0f, 0f)), 5);
            EngineHost.Run(30);
            Assert.True(logic.Activate);
            Assert.False(logic.EqualTag);
            Assert.False(north.GetComponent<Collider>().enabled);
            Assert.InRange(car.transform.position.x, 1.6f, 1.8f);

            EngineHost.Drag(magnet, camera.WorldToScreenPoint(magnet.transform.position), from, 5);
            EngineHost.Step();
            Assert.False(logic.Activate);
            Assert.True(north.GetComponent<Collider>().enabled);
            float stopped = car.transform.position.x;
            EngineHost.Run(10);
            Assert.Equal(stopped, car.transform.position.x);

            magnet.AddComponent<UIScript_L0825>().RotateMagnet();
            EngineHost.Drag(magnet, from, camera.WorldToScreenPoint(new Vector3(stopped - 1.2f, 0f, 0f)), 5);
            EngineHost.Run(10);
            Assert.True(logic.EqualTag);
            Assert.True(car.transform.position.x > stopped);
        }
    }
}
