/*
 * Tests lab scripts from jobs 25 to 33 under xUnit on a simulated engine. Each test calls
 * EngineHost.Reset and then builds its own small scene by hand. It fills the public fields a lab's
 * inspector would set, and builds a PlayMakerFSM whose states hold the lab's FSM actions, linked
 * by named events. It then drives frames, physics steps, keys, clicks and drags through
 * EngineHost, and reads back transforms, animation times, TextMesh texts, FSM variables and the
 * active state name. Objects that carry lab scripts are kept inactive or disabled until their
 * fields are set, so the scripts start only once wired.
 */
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using IXDETO.L0706;
using UnityEngine;
using Xunit;

namespace Jobs25_33
{
    /// <summary>
    /// Shared scene helpers for the tests below; both create new GameObjects on every call, so two
    /// calls with the same name give two distinct objects.
    /// </summary>
    static class LabScene
    {
        // Fills every unset GameObject and TextMesh field of a lab script with a scene object of that name,
        // as the lab's scene wires them up in the inspector.
        public static void Wire(MonoBehaviour script)
        {
            // Only public instance fields are seen; private fields, arrays and fields of other
            // component types are left alone, and the test must set those itself.
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // A field the test has already set is kept, so Wire can run after some hand wiring
                // and fills only the gaps.
                if (f.GetValue(script) != null) continue;
                // The type check is exact, so a field declared as a subtype or as Object is
                // skipped; a TextMesh field named LeftText gets a TextMesh on a new GameObject
                // also called LeftText.
                if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
                else if (f.FieldType == typeof(TextMesh)) f.SetValue(script, new GameObject(f.Name).AddComponent<TextMesh>());
            }
        }

        /// <summary>
        /// Each call makes a new GameObject carrying a PlayMakerFSM; the tests then add states and
        /// transitions through its Fsm and rely on the first state added being where it starts.
        /// </summary>
        public static PlayMakerFSM Fsm(string name) { return new GameObject(name).AddComponent<PlayMakerFSM>(); }
    }

    // Job 25, lab 07.03: starting a measurement on the chosen object draws its s(t) line on the plot, cycles its
    // particle colours, and the third stopwatch result stops it and marks it done.
    public class L0703TimingLabTests
    {
        [Fact]
        public void StartDrawsTheDistanceLineAndTheThirdResultCompletesTheObject()
        {
            EngineHost.Reset();
            // Plot.Delete runs before the lab is built, because the test below expects
            // Plot.Instance to hold exactly one line, the one this lab draws.
            Plot.Delete();
            var lab = new GameObject("Lab");
            // The lab root stays inactive while the car and its components are added, so the
            // scripts on it start only once the root is activated with every field set.
            lab.SetActive(false);
            var car = new GameObject("Car");
            car.transform.SetParent(lab.transform, false);
            var carAnim = car.AddComponent<Animation>();
            // The car's Animation is given clips named turn_up and fly before the lab starts; the
            // test itself never checks them.
            carAnim.AddClip(new AnimationClip(), "turn_up");
            carAnim.AddClip(new AnimationClip(), "fly");
            var obj = car.AddComponent<L0703_ObjController>();
            // Two particle systems per side: after a start the colour index is 1, and the checks
            // expect Left[1] and Right[1] to emit while Left[0] does not.
            obj.Left = new[] { new GameObject("L0").AddComponent<ParticleSystem>(), new GameObject("L1").AddComponent<ParticleSystem>() };
            obj.Right = new[] { new GameObject("R0").AddComponent<ParticleSystem>(), new GameObject("R1").AddComponent<ParticleSystem>() };
            // An empty array keeps fire non-null while giving it no emitters.
            obj.fire = new ParticleEmitter[0];
            obj.MovingBackground = new GameObject("Background");
            obj.HightLightPlane = new GameObject("Highlight");
            lab.AddComponent<ObjectSwitcher>();
            lab.AddComponent<L0703_Main>();
            lab.SetActive(true);

            // Idle waits; START and MARK each run one L0703_Actions step and FINISHED returns to
            // Idle, so the same event can be sent again, as the three MARKs below are.
            var owner = LabScene.Fsm("Logic");
            owner.Fsm.AddState("Idle");
            owner.Fsm.AddState("Start", new L0703_Actions { action = L0703_Actions.ActionList.StartMeasure });
            owner.Fsm.AddState("Mark", new L0703_Actions { action = L0703_Actions.ActionList.CreateMeasure });
            owner.Fsm.AddTransition("Idle", "START", "Start");
            owner.Fsm.AddTransition("Start", "FINISHED", "Idle");
            owner.Fsm.AddTransition("Idle", "MARK", "Mark");
            owner.Fsm.AddTransition("Mark", "FINISHED", "Idle");
            // One step lets the lab start: the plot already holds its single line and the moving
            // background is off before any measurement.
            EngineHost.Step();
            Assert.Single(Plot.Instance.Lines);
            Assert.False(obj.MovingBackground.activeSelf);

            owner.SendEvent("START");
            // Ninety frames later the line's end has x near 1.5, the elapsed time if a frame is
            // 1/60 s, as the 07.06 test's 30 frames = 0.5 s implies; its slope y / x must match
            // the object's speed to two decimals, so a speed of 2 would put y near 3.
            EngineHost.Run(90);
            Vector2 end = Plot.Instance.Lines[0].Coordinates[1];
            Assert.InRange(end.x, 1.45f, 1.52f);
            Assert.Equal(obj.speed, end.y / end.x, 2);
            Assert.True(obj.MovingBackground.activeSelf);
            Assert.Equal(1, obj.GetCurrentColorIndex());
            Assert.True(obj.Left[1].enableEmission && obj.Right[1].enableEmission);
            Assert.False(obj.Left[0].enableEmission);

            // Each MARK records one stopwatch result and one step handles it; Completed is false
            // before each of the three, so only the third result completes the object.
            for (int i = 0; i < 3; i++)
            {
                Assert.False(obj.Completed);
                owner.SendEvent("MARK");
                EngineHost.Step();
            }
            Assert.True(obj.Completed);
            // Completion also turns the moving background back off.
            Assert.False(obj.MovingBackground.activeSelf);
            // Thirty more frames would add about 0.5 to x if the line kept growing; the end's x
            // still matches the earlier value to one decimal, so drawing has stopped.
            EngineHost.Run(30);
            Assert.Equal(end.x, Plot.Instance.Lines[0].Coordinates[1].x, 1);
        }
    }

    // Job 26, labs 07.05 and 05.07: a weight put on a pan falls onto it and counts once it rests there; the
    // balance tips towards the heavier pan and the FSM's balance check follows it.
    public class BalanceLabTests
    {
        /// <summary>
        /// Builds a pan as a child of the beam at local x, with a thin 2 × 0.1 × 2 box collider
        /// centred 0.5 below the pan, so its top surface is at about -0.45 relative to the pan.
        /// </summary>
        static Scalepan Pan(string name, Transform beam, float x)
        {
            var pan = new GameObject(name);
            pan.transform.SetParent(beam, false);
            pan.transform.localPosition = new Vector3(x, 0f, 0f);
            var box = pan.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, -0.5f, 0f);
            box.size = new Vector3(2f, 0.1f, 2f);
            return pan.AddComponent<Scalepan>();
        }

        [Fact]
        public void WeightsOnThePansTipTheBalanceUntilBothSidesCarryTheSame()
        {
            EngineHost.Reset();
            var root = new GameObject("L0705");
            var balance = new GameObject("Balance");
            balance.transform.SetParent(root.transform, false);
            var beam = new GameObject("Beam");
            beam.transform.SetParent(balance.transform, false);
            // The tilt is read from the time of this 3.3 s clip: over 2 s when only the left pan
            // is loaded, and 1.65 s, half the clip, once both pans carry 0.05.
            balance.AddComponent<Animation>().AddClip(new AnimationClip { length = 3.3f }, "Take 001");

            var weightPrefab = new GameObject("WeightPrefab");
            // The template weight at z 50 and its spawn object at z 60 lie well apart from the
            // pans, which sit at z 0.
            weightPrefab.transform.position = new Vector3(0f, 0f, 50f);
            weightPrefab.AddComponent<BoxCollider>();
            var template = weightPrefab.AddComponent<Weight>();
            // The spawned weight carries TextMesh labels; the test expects the first one under it
            // to read 0 before any weight has been put on a pan.
            template.SpawnCountOutPrefab = new GameObject("CountText").AddComponent<TextMesh>();
            template.WeightOutpPrefab = new GameObject("MassText").AddComponent<TextMesh>();
            template.SpawnObjectPrefab = new GameObject("Weight");
            template.SpawnObjectPrefab.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            template.SpawnObjectPrefab.transform.position = new Vector3(0f, 0f, 60f);

            var weigher = balance.AddComponent<Weigher>();
            weigher.SpLeft = Pan("Left", beam.transform, -3f);
            weigher.SpRight = Pan("Right", beam.transform, 3f);
            weigher.WeightPrefab = weightPrefab;
            weigher.SetOfWeight = new GameObject("Set").transform;
            weigher.SetOfWeight.localPosition = new Vector3(0f, 0f, 20f);
            // One weight kind of mass 0.05 at unit scale; three frames later the balance has made
            // exactly one Weight under itself, which Single() requires.
            weigher.ListOfWeightParameters.Add(new Weigher.WeightParameters { mass = 0.05f, scale = 1f });
            EngineHost.Run(3);
            Weight weight = balance.GetComponentsInChildren<Weight>().Single();
            Assert.Equal("0", weight.transform.GetComponentsInChildren<TextMesh>()[0].text);

            var owner = LabScene.Fsm("Logic");
            owner.Fsm.AddState("Idle");
            // Add puts the weight on the pan named by weigher.targetScalepan and returns to Idle.
            // Check sends BALANCED or TILTED at once, which is why the state is asserted straight
            // after SendEvent. Tilted accepts ADD again, so a second weight can follow a tilt.
            owner.Fsm.AddState("Add", new WeightAction { weight = weight, actionType = WeightAction.ActionType.Add });
            var check = new L0705_BalanceChecker { weigher = weigher, EventOnBalanced = new FsmEvent("BALANCED"), EventOnDisbalance = new FsmEvent("TILTED") };
            owner.Fsm.AddState("Check", check);
            owner.Fsm.AddState("Balanced");
            owner.Fsm.AddState("Tilted");
            owner.Fsm.AddTransition("Idle", "ADD", "Add");
            owner.Fsm.AddTransition("Add", "FINISHED", "Idle");
            owner.Fsm.AddTransition("Idle", "CHECK", "Check");
            owner.Fsm.AddTransition("Check", "BALANCED", "Balanced");
            owner.Fsm.AddTransition("Check", "TILTED", "Tilted");
            owner.Fsm.AddTransition("Tilted", "ADD", "Add");
            EngineHost.Step();

            owner.SendEvent("ADD");
            // Sixty physics steps of 0.02 s give the weight 1.2 s to fall and rest, after which
            // the left pan's Mass is 0.05 and SpawnCount is 1.
            EngineHost.Run(60, 0.02f);
            Assert.Equal(0.05f, weigher.SpLeft.Mass);
            Assert.Equal(1, weight.SpawnCount);
            // The description lists one weight of 50 g, the 0.05 mass given in grams.
            Assert.Equal("Груз: 1x(50 г.) ", weigher.GetDescriptionWeight());
            owner.SendEvent("CHECK");
            Assert.Equal("Tilted", owner.ActiveStateName);
            Assert.True(weigher.IsOverload());
            Assert.True(balance.GetComponent<Animation>()["Take 001"].time > 2f);

            // Switching the target to the right pan before the second ADD puts an equal 0.05
            // there, so Check now finds both sides the same.
            weigher.targetScalepan = Weigher.TargetScalepanForWeights.Right;
            owner.SendEvent("ADD");
            EngineHost.Run(60, 0.02f);
            Assert.Equal(0.05f, weigher.SpRight.Mass);
            owner.SendEvent("CHECK");
            Assert.Equal("Balanced", owner.ActiveStateName);
            // After 300 more steps, 6 s, the clip time has settled at 1.65, half of 3.3.
            EngineHost.Run(300, 0.02f);
            Assert.Equal(1.65f, balance.GetComponent<Animation>()["Take 001"].time, 2);

            // Lab 05.07: an apple brought onto the left pan's spawn point drops a copy there, which the balance weighs.
            var vesi = new GameObject("Vesi");
            // Far along x from the first balance: the spawn points at local x = 6i - 3 end up at
            // world x 97 and 103.
            vesi.transform.position = new Vector3(100f, 0f, 0f);
            // Vesi stays inactive until its spawn points are wired, so L0705_VesiMain starts with
            // both of them set.
            vesi.SetActive(false);
            vesi.AddComponent<Animation>().AddClip(new AnimationClip { length = 3.3f }, "Take 001");
            var main = vesi.AddComponent<L0705_VesiMain>();
            // Wire gives LeftText and RightText fresh TextMeshes, and the test reads the mass
            // texts from these.
            LabScene.Wire(main);
            var apple = new GameObject("Apple");
            apple.AddComponent<BoxCollider>();
            // The apple is kinematic, so it stays where the test puts it instead of falling; its
            // mass of 0.2 is what the left text shows.
            apple.AddComponent<Rigidbody>().isKinematic = true;
            apple.GetComponent<Rigidbody>().mass = 0.2f;
            var points = new L0705_SpaunObject[2];
            for (int i = 0; i < 2; i++)
            {
                var point = new GameObject(i == 0 ? "SpawnLeft" : "SpawnRight");
                point.transform.SetParent(vesi.transform, false);
                point.transform.localPosition = new Vector3(6f * i - 3f, 0f, 0f);
                point.AddComponent<BoxCollider>().isTrigger = true;
                // Each spawn point is a trigger told to react to the apple's transform; only the
                // left one is touched, so the right text stays at Mass:0.
                point.AddComponent<L0705_ActionOnCollision>().targetObjects = new[] { apple.transform };
                points[i] = point.AddComponent<L0705_SpaunObject>();
            }
            main.spaunePointLeft = points[0];
            main.spaunePointRight = points[1];
            vesi.SetActive(true);
            EngineHost.Step();
            // Moving the apple onto the left spawn point makes it overlap that trigger; 0.1 s
            // later the copy has been dropped and weighed.
            apple.transform.position = points[0].transform.position;
            EngineHost.Run(5, 0.02f);
            Assert.Equal("Mass:0.2", main.LeftText.text);
            Assert.Equal("Mass:0", main.RightText.text);
        }

        // Lab 07.05, volume: the body is lowered into the measuring vessel and the liquid rises by its volume; the
        // FSM moves on when it is under, and the completing action puts the body back.
        [Fact]
        public void LoweredBodyRaisesTheLiquidByItsVolumeAndIsPutBack()
        {
            EngineHost.Reset();
            var table = new GameObject("Table");
            var vessel = new GameObject("Vessel");
            vessel.transform.SetParent(table.transform, false);
            // The liquid level is read from this 3.35 s clip's time.
            vessel.AddComponent<Animation>().AddClip(new AnimationClip { length = 3.35f }, "Take 001");
            var measure = vessel.AddComponent<MeasurementVolume>();
            measure.Up = new GameObject("Up").transform;
            measure.Up.position = new Vector3(0f, 3f, 0f);
            measure.Down = new GameObject("Down").transform;
            measure.WaterLevel = new GameObject("Level").transform;
            measure.WaterLevel.position = new Vector3(0f, 1f, 0f);

            var shelf = new GameObject("Shelf");
            shelf.transform.position = new Vector3(5f, 0f, 0f);
            var body = new GameObject("Body");
            body.transform.SetParent(shelf.transform, false);
            var ofBody = body.AddComponent<ObjectOfVolumeMeasurement>();
            // Volume 20 means the liquid reads 50 before the body goes in and about 60, 50 plus
            // half of 20, when the body is half under.
            ofBody.Volume = 20f;
            ofBody.Down = new GameObject("BodyDown").transform;
            ofBody.Down.SetParent(body.transform, false);
            ofBody.Up = new GameObject("BodyUp").transform;
            ofBody.Up.SetParent(body.transform, false);
            ofBody.Up.localPosition = new Vector3(0f, 0.5f, 0f);

            var owner = LabScene.Fsm("Logic");
            // The vessel reaches both actions through an FSM GameObject variable rather than a
            // direct reference.
            var subject = owner.Fsm.Variables.GetFsmGameObject("subject");
            subject.Value = vessel;
            // Measure lowers the body and sends UNDER when it is done; the action in Done puts the
            // body and the liquid back.
            owner.Fsm.AddState("Measure", new L0705_MeasureVolume { SubjectOfMeasure = subject, ObjectOfMeasure = body, OnAnimationFinishEvent = new FsmEvent("UNDER") });
            owner.Fsm.AddState("Done", new L0705_CompleteMeasureVolume { SubjectOfMeasure = subject });
            owner.Fsm.AddTransition("Measure", "UNDER", "Done");
            EngineHost.Step();
            Assert.Equal("Measure", owner.ActiveStateName);
            // On entering Measure, the clip is set to 50/98.5 of 3.35 s, about 1.7005 s.
            Assert.Equal(50f / 98.5f * 3.35f, vessel.GetComponent<Animation>()["Take 001"].time, 3);

            // Half a second to the vessel's mouth, then down to its bottom (eased out over ten seconds: 3 * 2^-t above
            // it); two seconds later the body is half under and the liquid half way up, at about 60.
            EngineHost.Run(150);
            Assert.Equal("Measure", owner.ActiveStateName);
            // While being lowered, the body is parented to the table instead of the shelf.
            Assert.Same(table.transform, body.transform.parent);
            float level = vessel.GetComponent<Animation>()["Take 001"].time;
            // The band of 55 to 65 on the same scale is about 1.871 to 2.211 s of the clip.
            Assert.InRange(level, 55f / 98.5f * 3.35f, 65f / 98.5f * 3.35f);

            // One more second and Measure has sent UNDER; Done returns the body to the shelf at
            // local zero and the liquid to 50.
            EngineHost.Run(60);
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.Same(shelf.transform, body.transform.parent);
            Assert.Equal(Vector3.zero, body.transform.localPosition);
            Assert.Equal(50f / 98.5f * 3.35f, vessel.GetComponent<Animation>()["Take 001"].time, 3);
        }
    }

    // Job 27, lab 07.06: the arrow keys move the rate cursor within its rail and the FSM reads the rate from it.
    public class L0706RateCursorTests
    {
        [Fact]
        public void ArrowKeysSetTheRateThatTheFsmReads()
        {
            EngineHost.Reset();
            var cursor = new GameObject("RateCursor");
            // x 0.1 and z 0.2 must stay put; at y 0.01079999 the rate reads 10.
            cursor.transform.localPosition = new Vector3(0.1f, 0.01079999f, 0.2f);
            var controller = cursor.AddComponent<RateCursorController>();
            var plane = new GameObject("Plane");
            // A 10 s fly clip gives the pause and resume checks a running time to measure.
            plane.AddComponent<Animation>().AddClip(new AnimationClip { length = 10f }, "fly");
            var main = plane.AddComponent<L0706_Main>();

            var owner = LabScene.Fsm("Logic");
            var rate = owner.Fsm.Variables.GetFsmFloat("rate");
            owner.Fsm.AddState("Idle");
            // Read copies the cursor's rate into the FSM float; Fly and Pause resume and pause
            // L0706_Main's animation. Each returns to Idle on FINISHED, so every event can be sent
            // again.
            owner.Fsm.AddState("Read", new L0706_Actions { currentAction = L0706_Actions.Actions.GetRateValue, cursorController = controller, cursorValue = rate });
            owner.Fsm.AddState("Fly", new L0706_Actions { currentAction = L0706_Actions.Actions.AnimationResume, MAIN = main });
            owner.Fsm.AddState("Pause", new L0706_Actions { currentAction = L0706_Actions.Actions.AnimationPause, MAIN = main });
            owner.Fsm.AddTransition("Idle", "READ", "Read");
            owner.Fsm.AddTransition("Read", "FINISHED", "Idle");
            owner.Fsm.AddTransition("Idle", "FLY", "Fly");
            owner.Fsm.AddTransition("Fly", "FINISHED", "Idle");
            owner.Fsm.AddTransition("Idle", "PAUSE", "Pause");
            owner.Fsm.AddTransition("Pause", "FINISHED", "Idle");
            EngineHost.Step();
            owner.SendEvent("READ");
            // Read writes the rate during SendEvent itself, so it can be checked without a step.
            Assert.Equal(10f, rate.Value, 3);

            // Ten frames up: 0.002, about 2.44 segments of 0.00082.
            EngineHost.KeyDown(KeyCode.UpArrow);
            EngineHost.Run(10);
            EngineHost.KeyUp(KeyCode.UpArrow);
            // The key is released and one more frame runs before reading; y is then 0.01279999,
            // which is 0.0002 per held frame, and x has not moved.
            EngineHost.Step();
            owner.SendEvent("READ");
            Assert.Equal(10f - 0.002f / 0.00082f, rate.Value, 2);
            Assert.Equal(0.01279999f, cursor.transform.localPosition.y, 5);
            Assert.Equal(0.1f, cursor.transform.localPosition.x);

            // Held past the top, the cursor stops there: rate 0, read while the key is still held.
            EngineHost.KeyDown(KeyCode.UpArrow);
            // Sixty more frames at 0.0002 would add 0.012, past the rate-0 end 10 segments of
            // 0.00082 (0.0082) above the start, so the cursor is held there and reads 0.
            EngineHost.Run(60);
            owner.SendEvent("READ");
            Assert.Equal(0f, rate.Value, 3);
            EngineHost.KeyUp(KeyCode.UpArrow);

            owner.SendEvent("FLY");
            EngineHost.Run(30);
            Assert.True(plane.GetComponent<Animation>().IsPlaying("fly"));
            // PAUSE freezes the clip's time, so 30 frames later it has not moved; FLY resumes from
            // there, and 30 frames add 0.5 s.
            owner.SendEvent("PAUSE");
            float paused = plane.GetComponent<Animation>()["fly"].time;
            EngineHost.Run(30);
            Assert.Equal(paused, plane.GetComponent<Animation>()["fly"].time);
            owner.SendEvent("FLY");
            EngineHost.Run(30);
            Assert.Equal(paused + 0.5f, plane.GetComponent<Animation>()["fly"].time, 3);
        }
    }

    // Job 28, lab 07.07: the horizontal dynamometer pulls its case out, drags the bar along the board and lets the
    // case spring back; the glass board gets its texture and shader; the cursor follows the tracked point.
    public class L0707FrictionTests
    {
        [Fact]
        public void DynamometerPullsTheBarAndTheGlassBoardIsSet()
        {
            EngineHost.Reset();
            var engine = new GameObject("Engine").AddComponent<L07_07Engine>();
            // The engine is disabled while being wired, so its Start and Update wait until every
            // GameObject and TextMesh field exists.
            engine.enabled = false;
            LabScene.Wire(engine);
            // Wire gives Board a bare GameObject; the MeshRenderer gives the glass step a renderer
            // whose material it can set.
            engine.Board.AddComponent<MeshRenderer>();
            engine.GlassTex = new Texture2D(2, 2);
            // The case starts at local x 0.2489225, the top of the range it must spring back into
            // after the pull.
            engine.CaseDynamometrGorizontal.transform.localPosition = new Vector3(0.2489225f, 0f, 0f);
            engine.PointTracking.transform.position = new Vector3(0.7f, 0f, 0f);
            engine.Cursor.transform.position = new Vector3(0f, 2f, 3f);
            engine.enabled = true;

            // The Activate flags are requests handled on the next frame; this one is cleared by
            // that frame.
            engine.ActivateAnimationGorizontalDynamometr = true;
            EngineHost.Step();
            Assert.False(engine.ActivateAnimationGorizontalDynamometr);
            // The same frame moves the cursor to the tracked point's x of 0.7, keeping its own y
            // of 2 and z of 3.
            Assert.Equal(new Vector3(0.7f, 2f, 3f), engine.Cursor.transform.position);
            // For the first 120 frames the bar has not moved; after 200 more it has gone
            // DistanaceMovementGorizontalBar and no more than 0.006 past it, and the case is back
            // within 0.002 of its start.
            EngineHost.Run(120);
            Assert.Equal(0f, engine.GorizontalPrefab.transform.localPosition.x);
            EngineHost.Run(200);
            float bar = engine.GorizontalPrefab.transform.localPosition.x;
            Assert.InRange(bar, engine.DistanaceMovementGorizontalBar, engine.DistanaceMovementGorizontalBar + 0.006f);
            Assert.InRange(engine.CaseDynamometrGorizontal.transform.localPosition.x, 0.2469f, 0.2489225f);

            engine.StartGorizontalPosition.transform.position = new Vector3(-1f, 0f, 0f);
            // Two requests handled in one step: the bar jumps to the world position of
            // StartGorizontalPosition, and the board gets its glass material.
            engine.ActivateRestartPositionGorizontalPrefab = true;
            engine.ActivateSetTextureBoardGlass = true;
            EngineHost.Step();
            Assert.Equal(new Vector3(-1f, 0f, 0f), engine.GorizontalPrefab.transform.position);
            Material board = engine.Board.GetComponent<Renderer>().material;
            Assert.Equal("Transparent/Parallax Diffuse", board.shader.name);
            Assert.Same(engine.GlassTex, board.mainTexture);
            // The board's main colour is an even grey of 201 out of 255 per channel, fully opaque.
            Assert.Equal(new Color(201f / 255f, 201f / 255f, 201f / 255f, 1f), board.GetColor("_MainColor"));

            // Each ActivateSwitchFirstWeight request flips the weight's active state: inactive
            // becomes active, and the next request makes it inactive again.
            engine.ActivateSwitchFirstWeight = true;
            engine.FirstWeight.SetActive(false);
            EngineHost.Step();
            Assert.True(engine.FirstWeight.activeSelf);
            engine.ActivateSwitchFirstWeight = true;
            EngineHost.Step();
            Assert.False(engine.FirstWeight.activeSelf);
        }
    }

    // Job 29, lab 07.08 cube bodies: the FSM's generator action lays out the cubes, builds the body and waits for
    // it, then takes the cubes back apart, each step moving on at the generator's completion.
    public class L0708CubeGeneratorActionsTests
    {
        [Fact]
        public void FsmGeneratesBuildsAndDislocatesTheBody()
        {
            EngineHost.Reset();
            var cubes = new GameObject("Cubes");
            // GenerateCubs starts with no children; the cubes it lays out become children of this
            // object.
            cubes.AddComponent<GenerateCubs>();
            var owner = LabScene.Fsm("Logic");
            // SEQUENCE picks the action's step: 0 lays out the cubes, 1 builds and reports BUILT
            // or FAILED, and 2 takes the body apart and reports APART.
            owner.Fsm.AddState("Generate", new L07_08_CubeGeneratorActions { cubeGeneratorObject = cubes, SEQUENCE = "0" });
            owner.Fsm.AddState("Build", new L07_08_CubeGeneratorActions { cubeGeneratorObject = cubes, SEQUENCE = "1", successBuildEvent = new FsmEvent("BUILT"), failureBuildEvent = new FsmEvent("FAILED") });
            owner.Fsm.AddState("Built");
            owner.Fsm.AddState("Dislocate", new L07_08_CubeGeneratorActions { cubeGeneratorObject = cubes, SEQUENCE = "2", successDislocateEvent = new FsmEvent("APART") });
            owner.Fsm.AddState("Apart");
            owner.Fsm.AddState("Failed");
            owner.Fsm.AddTransition("Generate", "FINISHED", "Build");
            owner.Fsm.AddTransition("Build", "BUILT", "Built");
            owner.Fsm.AddTransition("Build", "FAILED", "Failed");
            owner.Fsm.AddTransition("Built", "TAKE_APART", "Dislocate");
            owner.Fsm.AddTransition("Dislocate", "APART", "Apart");

            // In one step Generate lays out 8 cubes and finishes, so the FSM is already in Build;
            // the first child is kept so the test can follow one cube's position.
            EngineHost.Step();
            Assert.Equal(8, cubes.transform.childCount);
            Transform first = cubes.transform.GetChild(0);
            Assert.Equal("Build", owner.ActiveStateName);
            // The build takes more than 60 frames and is done by 122; the first cube then sits at
            // local (0, 0, -2), within 1e-4.
            EngineHost.Run(60);
            Assert.Equal("Build", owner.ActiveStateName);
            EngineHost.Run(62);
            Assert.Equal("Built", owner.ActiveStateName);
            Assert.True(Vector3.Distance(new Vector3(0, 0, -2), first.localPosition) < 1e-4f);

            // TAKE_APART enters Dislocate at once; within 200 frames APART has been sent and the
            // first cube is at (1, 0, -5).
            owner.SendEvent("TAKE_APART");
            Assert.Equal("Dislocate", owner.ActiveStateName);
            EngineHost.Run(200);
            Assert.Equal("Apart", owner.ActiveStateName);
            Assert.True(Vector3.Distance(new Vector3(1, 0, -5), first.localPosition) < 1e-4f);
        }
    }

    // Job 30, lab 07.10: dragging the key raises the mountain; the work on the slope is then scaled with it and the
    // FSM's GetValuesForces writes the scheme's labels.
    public class L0710WorkOnSlopeTests
    {
        [Fact]
        public void RaisedMountainScalesTheWorkThatTheSchemeShows()
        {
            EngineHost.Reset();
            var camGo = new GameObject("Main Camera");
            // The MainCamera tag is what Camera.main looks for; a field of view of 60 from z = -10
            // sets how many pixels a world unit spans at the key.
            camGo.tag = "MainCamera";
            camGo.AddComponent<Camera>().fieldOfView = 60f;
            camGo.transform.position = new Vector3(0f, 0f, -10f);

            var mount = new GameObject("mount");
            // The mountain starts at a y scale of 0.23.
            mount.transform.localScale = new Vector3(1f, 0.23f, 1f);
            var dots = new GameObject("Dots").AddComponent<Dotbind>();
            dots.enabled = false;
            LabScene.Wire(dots);
            // Parenting the half object under the mountain makes it scale with the mountain.
            dots.half.transform.SetParent(mount.transform, false);
            dots.enabled = true;
            var key = new GameObject("Key");
            key.AddComponent<BoxCollider>();
            // The key's collider lets the drag hit it; the key sits at the origin, ten units in
            // front of the camera.
            key.AddComponent<DragKey>();
            EngineHost.Step();

            // Up by 0.23 in the key's plane, ten units from the camera (60 degrees of view over the screen height).
            float pixels = 0.23f / (2f * 10f * Mathf.Tan(30f * Mathf.Deg2Rad)) * Screen.height;
            Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            // At ten units the view is 2 × 10 × tan 30° ≈ 11.547 units high, so 0.23 units is
            // about 1.99% of Screen.height, or about 21.5 px on a 1080 px screen. Dragging up by
            // that much in five moves doubles the mountain's y scale from 0.23 to 0.46.
            EngineHost.Drag(key, centre, centre + new Vector3(0f, pixels, 0f), 5);
            Assert.Equal(0.46f, mount.transform.localScale.y, 3);

            // Setting a go flag and stepping once sets the matching label: L=600 after the
            // horizontal grader, H=300 after the vertical one.
            dots.goDotStartGorithontalGrader = true;
            EngineHost.Step();
            Assert.Equal("L=600", dots.lengthText.text);
            dots.goDotStartVerticalGrader = true;
            EngineHost.Step();
            Assert.Equal("H=300", dots.hightText.text);

            var owner = LabScene.Fsm("Scheme");
            var vars = owner.Fsm.Variables;
            // GetValuesForces fills the scheme's strings and floats from the lab when Show runs,
            // and the step below lets it run.
            var action = new GetValuesForces
            {
                _n1 = vars.GetFsmFloat("n1"), _a1 = vars.GetFsmFloat("a1"), _a2 = vars.GetFsmFloat("a2"),
                a1 = vars.GetFsmString("A1"), a2 = vars.GetFsmString("A2"), powerTrust = vars.GetFsmString("F"),
                lengthRoad = vars.GetFsmString("L"), lenghHight = vars.GetFsmString("H"), n = vars.GetFsmString("n"), v = vars.GetFsmString("v")
            };
            owner.Fsm.AddState("Show", action);
            EngineHost.Step();
            // Horizontal grader: 500 N over 300 m, both doubled: 1000 N * 600 m = 600 kJ. Vertical: 2000 N * 300 m.
            Assert.Equal("600 кДж", action.a1.Value);
            Assert.Equal("600 кДж", action.a2.Value);
            Assert.Equal("2000 Н", action.powerTrust.Value);
            Assert.Equal("600 M", action.lengthRoad.Value);
            Assert.Equal("300 M", action.lenghHight.Value);
            // The float _n1 and its string n both read 1, matching A1 / A2 = 600 / 600.
            Assert.Equal(1f, action._n1.Value);
            Assert.Equal("1", action.n.Value);

            // dotFinish is placed 1 along x and 1 along z from the horizontal start, so each
            // vehicle facing it turns atan2(1, 1) = 45 degrees about y.
            dots.dotFinish.transform.position = dots.dotStartGorithontal.transform.position + new Vector3(1f, 0f, 1f);
            dots.goDotStartGorithontalGrader = dots.goDotStartGorithontalSnowmobile = dots.goDotStartGorithontalSledge = true;
            // saveScale stores the mountain's current 0.46; after the scale is set to 0.3 by hand,
            // setScale brings 0.46 back within two frames.
            dots.saveScale = true;
            EngineHost.Step();
            foreach (GameObject vehicle in new[] { dots.lookAtPOsGrader, dots.lookAtPOsSnowmobile, dots.lookAtSledge })
                Assert.Equal(45f, vehicle.transform.localEulerAngles.y, 2);
            dots.saveScale = false;
            mount.transform.localScale = new Vector3(1f, 0.3f, 1f);
            dots.setScale = true;
            EngineHost.Run(2);
            Assert.Equal(0.46f, mount.transform.localScale.y, 3);
        }
    }

    // Job 31, lab 07.14: the resultant of four forces sits opposite the centre through the mean of the arrow tips;
    // the FSM reads the force labels each frame; the stage's bodies are frozen and released on the physics step.
    public class L0714CompositionOfForcesTests
    {
        [Fact]
        public void ResultantAndForcesReachTheFsmAndFollowTheArrows()
        {
            EngineHost.Reset();
            var stage = new GameObject("Resultant").AddComponent<ReflectionStageThree>();
            // The stage is disabled while being wired, so it starts only with every arrow, dot and
            // label in place.
            stage.enabled = false;
            LabScene.Wire(stage);
            // The centre dot is the point the stage reflects; as a new GameObject it sits at the
            // origin.
            stage.reflectObject = stage.CentralDot.transform;
            // The arrow tips at x -1 and 3 and z -2 and 4 average to (0.5, 0.5) in x and z;
            // reflecting the centre at the origin through that mean puts the stage at x 1, z 1.
            stage.LeftArrow.transform.position = new Vector3(-1f, 0f, 0f);
            stage.RightArrow.transform.position = new Vector3(3f, 0f, 0f);
            stage.BackArrow.transform.position = new Vector3(0f, 0f, -2f);
            stage.ForwardArrow.transform.position = new Vector3(0f, 0f, 4f);
            foreach (TextMesh label in new[] { stage.LeftText, stage.RightText, stage.BackText, stage.ForwardText })
                label.text = "F=0 Н";
            stage.RezultText.text = "R=0 Н";
            stage.enabled = true;

            var owner = LabScene.Fsm("Table");
            var v = owner.Fsm.Variables;
            // everyFrame keeps the action reading while Read is active, so later arrow moves show
            // up without re-entering the state.
            var read = new GetValueL0714
            {
                Stage3 = stage, StageThree = true, everyFrame = true,
                F1 = v.GetFsmString("F1"), F2 = v.GetFsmString("F2"), F3 = v.GetFsmString("F3"), F4 = v.GetFsmString("F4"), FRezult = v.GetFsmString("R")
            };
            owner.Fsm.AddState("Read", read);
            EngineHost.Run(2);
            Assert.Equal(1f, stage.transform.position.x, 4);
            Assert.Equal(1f, stage.transform.position.z, 4);
            // Each force is its arrow's distance from the origin: left 1, right 3, back 2 and
            // forward 4, in F1 to F4 order.
            Assert.Equal(new[] { "1", "3", "2", "4" }, new[] { read.F1.Value, read.F2.Value, read.F3.Value, read.F4.Value });
            // The resultant string is √2, the stage's distance from the centre, divided by 2.5 and
            // rounded to two places: 0.57.
            Assert.Equal(System.Math.Round(Mathf.Sqrt(2f) / 2.5f, 2).ToString(), read.FRezult.Value);

            // With the right tip at x 1 and the forward tip at z 2, the tips average to the
            // origin, so the resultant reads 0 and F2 reads 1.
            stage.RightArrow.transform.position = new Vector3(1f, 0f, 0f);
            stage.ForwardArrow.transform.position = new Vector3(0f, 0f, 2f);
            EngineHost.Run(2);
            Assert.Equal("1", read.F2.Value);
            Assert.Equal("0", read.FRezult.Value);

            // With everyFrame off, the action reads once and finishes.
            var once = new GetValueL0714
            {
                Stage3 = stage, StageThree = true,
                F1 = v.GetFsmString("G1"), F2 = v.GetFsmString("G2"), F3 = v.GetFsmString("G3"), F4 = v.GetFsmString("G4"), FRezult = v.GetFsmString("GR")
            };
            owner.Fsm.AddState("Once", once);
            owner.Fsm.AddState("Done");
            owner.Fsm.AddTransition("Read", "ONCE", "Once");
            owner.Fsm.AddTransition("Once", "FINISHED", "Done");
            // ONCE leaves Read and, with no frame in between, Once reads, finishes and lands in
            // Done; its strings equal the ones Read last wrote.
            owner.SendEvent("ONCE");
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.Equal(new[] { read.F1.Value, read.F2.Value, read.F3.Value, read.F4.Value, read.FRezult.Value },
                new[] { once.F1.Value, once.F2.Value, once.F3.Value, once.F4.Value, once.FRezult.Value });

            var body = new GameObject("Block");
            var rb = body.AddComponent<Rigidbody>();
            // The mover holds rigidbodies by stage; the empty arrays give stages two and three
            // nothing to act on.
            var mover = new GameObject("Stages").AddComponent<DisabledMoveObject_L0714>();
            mover.StageOne = new[] { rb };
            mover.StageTwo = new Rigidbody[0];
            mover.StageThree = new Rigidbody[0];
            // For ten physics steps the block does not move, so stage one's bodies start frozen;
            // ActivateAll releases them, and in 0.2 s the block drops below -0.1, where free fall
            // at 9.81 would give about 0.196.
            EngineHost.Run(10, 0.02f);
            Assert.Equal(0f, body.transform.position.y);
            mover.ActivateAll = true;
            EngineHost.Run(10, 0.02f);
            float fallen = body.transform.position.y;
            Assert.True(fallen < -0.1f);
            // ActivateDisabledStageOne freezes stage one again: the body becomes kinematic and
            // holds its height to one decimal.
            mover.ActivateDisabledStageOne = true;
            EngineHost.Run(10, 0.02f);
            Assert.True(rb.isKinematic);
            Assert.Equal(fallen, body.transform.position.y, 1);
        }
    }

    // Job 32, lab 07.19: the button starts the lift and the stopwatch; the load stops at the first checkpoint and the
    // measure is saved; the FSM waits for it, reads the time, height and their ratio, and checks for the third measure.
    public class L0719LiftingByRopeTests
    {
        /// <summary>
        /// Builds a timer digit from seven piece objects named after the digit, for example s10 to
        /// s16 for s1.
        /// </summary>
        static ModernTimerNumber Digit(string name)
        {
            var pieces = new GameObject[7];
            for (int i = 0; i < pieces.Length; i++) pieces[i] = new GameObject(name + i);
            return new ModernTimerNumber { pieces = pieces };
        }

        [Fact]
        public void ButtonStartsTheLiftAndTheFsmReadsTheSavedMeasure()
        {
            EngineHost.Reset();
            var timer = new GameObject("Timer").AddComponent<ModernTimer>();
            timer.MinuteOne = Digit("m1");
            timer.MinuteTwo = Digit("m2");
            timer.SecondOne = Digit("s1");
            timer.SecondTwo = Digit("s2");
            var load = new GameObject("Load");
            // The load starts at y 0.6999351, and the measured heights are taken from there.
            load.transform.localPosition = new Vector3(0f, 0.6999351f, 0f);
            var controller = load.AddComponent<L07_19_Controller>();
            // 0.005 per physics step is 0.25 per second at 0.02 s steps.
            controller.speed = 0.005f;
            controller.timer = timer;
            var button = new GameObject("Button");
            button.AddComponent<L07_19_Button>().controller = controller;

            var owner = LabScene.Fsm("Logic");
            var v = owner.Fsm.Variables;
            var loadVar = v.GetFsmGameObject("load");
            loadVar.Value = load;
            // WaitStart and WaitMeasure watch the controller on the load variable and send STARTED
            // or MEASURED. Read fills the float and string pairs for measure 0 and finishes. Check
            // sends MORE until three measures exist, then COMPLETE.
            owner.Fsm.AddState("WaitStart", new L07_19_Actions { currentOption = L07_19_Actions.Option.WaitStart, controllerGameObject = loadVar, onStartEvent = new FsmEvent("STARTED") });
            owner.Fsm.AddState("WaitMeasure", new L07_19_Actions { currentOption = L07_19_Actions.Option.WaitMeasure, controllerGameObject = loadVar, onMeasureEvent = new FsmEvent("MEASURED") });
            var get = new L07_19_Actions
            {
                currentOption = L07_19_Actions.Option.GetMeasure, controllerGameObject = loadVar, measureNumber = 0,
                measureTime = v.GetFsmFloat("t"), measureTimeStr = v.GetFsmString("ts"), measureLenght = v.GetFsmFloat("h"),
                measureLenghtStr = v.GetFsmString("hs"), measurePower = v.GetFsmFloat("p"), measurePowerStr = v.GetFsmString("ps")
            };
            owner.Fsm.AddState("Read", get);
            owner.Fsm.AddState("Check", new L07_19_Actions
            {
                currentOption = L07_19_Actions.Option.CheckCompleteMeasures, controllerGameObject = loadVar,
                measuresComplete = new FsmEvent("COMPLETE"), measuresNotComplete = new FsmEvent("MORE")
            });
            owner.Fsm.AddState("Done");
            owner.Fsm.AddTransition("WaitStart", "STARTED", "WaitMeasure");
            owner.Fsm.AddTransition("WaitMeasure", "MEASURED", "Read");
            owner.Fsm.AddTransition("Read", "FINISHED", "Check");
            owner.Fsm.AddTransition("Check", "MORE", "WaitStart");
            owner.Fsm.AddTransition("Check", "COMPLETE", "Done");
            // Two steps with no click leave the FSM waiting for the start.
            EngineHost.Run(2, 0.02f);
            Assert.Equal("WaitStart", owner.ActiveStateName);

            // The click starts the lift and the stopwatch, and WaitStart sends STARTED within the
            // same call.
            EngineHost.Click(button);
            Assert.Equal("WaitMeasure", owner.ActiveStateName);
            EngineHost.Run(50, 0.02f);
            // After 50 steps, 1 s and 0.25 up, the load is still short of the first checkpoint at
            // about 0.374.
            Assert.Equal("WaitMeasure", owner.ActiveStateName);
            // The first checkpoint: 1.7002 / 3 * 0.55 * 1.2 above the bottom, 75 steps of 0.005, 1.5 s.
            EngineHost.Run(30, 0.02f);
            // By 80 steps the load has stopped and the measure is saved; MEASURED, Read's FINISHED
            // and Check's MORE have all passed, leaving the FSM in WaitStart.
            Assert.Equal("WaitStart", owner.ActiveStateName);
            float y = load.transform.localPosition.y;
            Assert.Equal(0.6999351f + 0.374044f, y, 2);
            Assert.Equal(1.5f, get.measureTime.Value, 1);
            // 0.374 / 1.70021 ≈ 0.22, times 85/100 ≈ 0.187, rounds to a height of 0.19; the power
            // is that over the time, 0.19 / 1.5 ≈ 0.127, which rounds to 0.13.
            float height = (float)System.Math.Round((y - 0.6999351f) / 1.70021f * 85f / 100f, 2);
            Assert.Equal(height, get.measureLenght.Value);
            Assert.Equal((float)System.Math.Round(height / get.measureTime.Value, 2), get.measurePower.Value);
            // Twenty steps later the load has not moved and the stopwatch still shows the measured
            // time, so both stop at the checkpoint.
            EngineHost.Run(20, 0.02f);
            Assert.Equal(y, load.transform.localPosition.y);
            Assert.Equal(get.measureTime.Value, timer.CurrentTime, 2);

            // Two more lifts to the next checkpoints: the third measure completes the set.
            for (int i = 0; i < 2; i++)
            {
                // Each pass clicks from WaitStart and runs 80 steps to reach the next checkpoint;
                // after the second pass Check has counted three measures and moved to Done.
                Assert.Equal("WaitStart", owner.ActiveStateName);
                EngineHost.Click(button);
                EngineHost.Run(80, 0.02f);
            }
            Assert.Equal("Done", owner.ActiveStateName);
        }
    }

    // Job 33, lab 07.21 (with the GUI up, as the program runs it): Tab picks a marker, the arrow puts the next substance
    // on it; the substance falls into the bowl, blasts, and the liquid takes its colour; a second substance gives the
    // mixture's colour.
    public class L0721MixingSubstancesTests
    {
        /// <summary>
        /// Builds a substance template under the inactive prefab root: a small box collider, a
        /// Rigidbody, and a CollisionScript that takes its engine and effect references from the
        /// shared hits template.
        /// </summary>
        static GameObject Substance(string name, Transform prefabs, L07_21Engine engine, CollisionScript hits)
        {
            var go = new GameObject(name);
            go.transform.SetParent(prefabs, false);
            go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            go.AddComponent<Rigidbody>();
            var script = go.AddComponent<CollisionScript>();
            script.mainEngine = engine;
            script.explosion = hits.explosion;
            script.heatWave = hits.heatWave;
            script.setTexture = hits.setTexture;
            return go;
        }

        static MeshRenderer TwoMaterials(GameObject go)
        {
            var r = go.AddComponent<MeshRenderer>();
            // Two material slots: the single-liquid check reads slot 1 and the mixture check reads
            // slot 0.
            r.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
            return r;
        }

        [Fact]
        public void DroppedSubstancesColourTheLiquidAndTheirMixture()
        {
            EngineHost.Reset();
            // After ForgetGui, GUIManager.Instance is expected to exist, so the lab runs with the
            // GUI up.
            GuiPrefabTests.ForgetGui();
            Assert.NotNull(GUIManager.Instance);
            var library = new GameObject("Library");
            // The library stays inactive until every substance, liquid and marker is set, so
            // L07_21Engine starts fully wired.
            library.SetActive(false);
            var engine = library.AddComponent<L07_21Engine>();
            var textures = new GameObject("Textures").AddComponent<SetTextureScript>();
            textures.oilTex = new Texture2D(1, 1);
            textures.oilAndCleanerTex = new Texture2D(1, 1);
            var wave = new GameObject("HeatWave");
            wave.AddComponent<MeshRenderer>();
            var heatWave = wave.AddComponent<HeatWave>();
            heatWave.explosion = new GameObject("Explosion");
            heatWave.explosion.SetActive(false);
            // The substances are prefabs: templates kept out of the scene.
            var prefabs = new GameObject("Prefabs").transform;
            // An inactive parent keeps the templates and their Rigidbodies out of the running
            // scene; only the clones placed on markers fall.
            prefabs.gameObject.SetActive(false);
            var hits = new GameObject("Template").AddComponent<CollisionScript>();
            hits.explosion = heatWave.explosion;
            hits.heatWave = heatWave;
            hits.setTexture = textures;
            engine.water = Substance("Water", prefabs, engine, hits);
            engine.vegetableOil = Substance("Oil", prefabs, engine, hits);
            engine.cleaner = Substance("Cleaner", prefabs, engine, hits);
            engine.instantCoffee = Substance("coffe", prefabs, engine, hits);
            engine.liqiud1 = new GameObject("Liquid");
            TwoMaterials(engine.liqiud1);
            engine.liquidMixture = new GameObject("Mixture");
            TwoMaterials(engine.liquidMixture);
            engine.ironSpoonMixture = new GameObject("SpoonMixture");
            engine.ironSpoonMixture.AddComponent<MeshRenderer>();
            engine.plasticineMixture = new GameObject("PlasticineMixture");
            engine.plasticineMixture.AddComponent<MeshRenderer>();
            var holder = new GameObject("Controls");
            var markers = holder.AddComponent<ControllerMarker>();
            markers.obj = engine;
            var tab = holder.AddComponent<TabLogic>();
            tab.ControllerObject = markers;
            tab.activateChangeInterest = true;
            // The two markers sit at x -0.3 and 0.3, 2 units up, over the bowl.
            tab.marker0 = new GameObject("MarkerObject0");
            tab.marker0.transform.position = new Vector3(-0.3f, 2f, 0f);
            tab.marker1 = new GameObject("MarkerObject1");
            tab.marker1.transform.position = new Vector3(0.3f, 2f, 0f);
            // The bowl is a 2 × 0.2 × 2 box at the origin, with its top at y 0.1 under both
            // markers.
            new GameObject("Bowl").AddComponent<BoxCollider>().size = new Vector3(2f, 0.2f, 2f);
            library.SetActive(true);
            EngineHost.Step();

            // Tab and then the right arrow, each held for one step, put an Oil clone under marker0
            // at the marker's position.
            EngineHost.KeyDown(KeyCode.Tab);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.Tab);
            EngineHost.KeyDown(KeyCode.RightArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.RightArrow);
            Transform dropped = tab.marker0.transform.GetChild(0);
            Assert.Equal("Oil(Clone)", dropped.name);
            Assert.Equal(new Vector3(-0.3f, 2f, 0f), dropped.position);

            // 1.2 s later the clone has landed in the bowl and been destroyed, which Unity's ==
            // against null reports; the blast is on, and the liquid shows the oil texture in slot
            // 1.
            EngineHost.Run(60, 0.02f);
            Assert.True(dropped == null);
            Assert.True(heatWave.explosion.activeSelf);
            Assert.True(engine.liqiud1.activeSelf);
            Assert.Same(textures.oilTex, engine.liqiud1.GetComponent<Renderer>().materials[1].GetTexture("_MainTex"));

            // A second Tab moves to marker1, and the left arrow puts a Cleaner clone there.
            EngineHost.KeyDown(KeyCode.Tab);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.Tab);
            EngineHost.KeyDown(KeyCode.LeftArrow);
            EngineHost.Step();
            EngineHost.KeyUp(KeyCode.LeftArrow);
            Assert.Equal("Cleaner(Clone)", tab.marker1.transform.GetChild(0).name);
            EngineHost.Run(60, 0.02f);
            // With oil and cleaner in mixtureBowl, the mixture object and the spoon both take the
            // combined texture.
            Assert.Equal(2, engine.mixtureBowl.Count);
            Assert.True(engine.liquidMixture.activeSelf);
            Assert.Same(textures.oilAndCleanerTex, engine.liquidMixture.GetComponent<Renderer>().materials[0].GetTexture("_MainTex"));
            Assert.Same(textures.oilAndCleanerTex, engine.ironSpoonMixture.GetComponent<Renderer>().material.GetTexture("_MainTex"));

            // The heat wave grows for its four seconds, then shrinks away and puts the blast out.
            EngineHost.Run(250, 0.02f);
            // After 250 more steps, 5 s, the explosion is off and the wave's x scale is back at
            // 0.01.
            Assert.False(heatWave.explosion.activeSelf);
            Assert.Equal(0.01f, wave.transform.localScale.x);
        }
    }
}
