/*
 * Runs demo scenes and helper components through EngineHost, the engine host these tests drive,
 * and checks what they do frame by frame. Every test calls EngineHost.Reset, builds bare
 * GameObjects, wires components through their public fields, advances time with Step or Run, and
 * asserts on transforms, clips, materials, particle counts and FSM state names. Several tests
 * build PlayMaker FSMs in code with AddState and AddTransition, and they rely on a chain of
 * FINISHED transitions completing inside one Step or one event. The static helpers in DemosTests
 * (Make, MakeArrow, MakeStage, MakeSlider, MouseClick, Instantiate, AssertNear) are shared by that
 * class's tests only; other classes build their objects inline.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Jobs43_46
{
    // Job 43: a demo scene's stage FSM (DemoInit, DemoButtonActions, DemoController over a DemoXML stage list) drives the
    // GUI's buttons and header texts and sends each stage's event to the scene's "logic" FSM.
    public class DemoStagesTests
    {
        /// <summary>
        /// The XML gives three stages, and the FSM loops Next or Prev → Info → Run → Status → a
        /// wait state. Each button click therefore advances or rewinds exactly one stage and lands
        /// in a wait state again. The asserts after each click check the owner's state, the logic
        /// FSM's state, the header text and the measure button label together.
        /// </summary>
        [Fact]
        public void DemoFsmWalksTheXmlStagesAndStartsEachOnTheLogicFsm()
        {
            // Both resets run before the scene loads, so the GUIManager read after the load and
            // the logger call below see only what this test builds.
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            // The scene is registered with an empty setup action, so LoadLevel succeeds without
            // creating anything; every object the test needs is made by hand below.
            EngineHost.RegisterScene("Demo 07.19", () => { });
            Application.LoadLevel("Demo 07.19");
            GUIManager gui = GUIManager.Instance;
            // This step after the load runs before the logger records a new demo action for the
            // current scene description, so the GUI has started by then.
            EngineHost.Step();
            UserActionLogger.StartNewLabOrDemoAction(ScenesDescriptions.Current);

            // Every logic state has a transition on each of the three stage events, so logic
            // reaches the matching state whatever order the demo FSM sends them in, including when
            // it goes back or wraps.
            var logic = new GameObject("logic").AddComponent<PlayMakerFSM>();
            string[] logicStates = { "Idle", "Boiler", "Turbine", "Generator" };
            foreach (string state in logicStates)
            {
                logic.Fsm.AddState(state);
            }
            foreach (string from in logicStates)
            {
                logic.Fsm.AddTransition(from, "BOILER", "Boiler");
                logic.Fsm.AddTransition(from, "TURBINE", "Turbine");
                logic.Fsm.AddTransition(from, "GENERATOR", "Generator");
            }

            // The third Stage element has an eventName but no stageName, which is why the bottom
            // header is expected to be empty once stage three is loaded.
            var demo = new GameObject("Demo").AddComponent<DemoXML>();
            demo.xml = new TextAsset("<Stages><Stage stageName=\"Котёл\" eventName=\"BOILER\"/>"
                + "<Stage stageName=\"Турбина\" eventName=\"TURBINE\"/><Stage eventName=\"GENERATOR\"/></Stages>");

            var owner = new GameObject("DemoFSM").AddComponent<PlayMakerFSM>();
            var fsm = owner.Fsm;
            var demoGo = fsm.Variables.GetFsmGameObject("demo");
            demoGo.Value = demo.gameObject;
            // These three FsmStrings are shared between states. Info writes the header texts into
            // top and bottom, and the wait states' MeasureActions read measureText for the button
            // label.
            var top = fsm.Variables.GetFsmString("top");
            var bottom = fsm.Variables.GetFsmString("bottom");
            var measureText = fsm.Variables.GetFsmString("measureText");
            // Init runs DemoInit and shows the demo buttons, with PREV as the event of the
            // previous button, then finishes into Next, which loads stage one.
            fsm.AddState("Init", new DemoInit(),
                new DemoButtonActions { SEQUENCE = "0;1", visible = true, previousButtonEvent = new FsmEvent("PREV") });
            fsm.AddState("Next", new DemoController { demoGameObject = demoGo, currentAction = DemoController.ActionList.LoadNextStage });
            fsm.AddState("Prev", new DemoController { demoGameObject = demoGo, currentAction = DemoController.ActionList.LoadPreviousStage });
            fsm.AddState("Info", new DemoController
            {
                demoGameObject = demoGo, currentAction = DemoController.ActionList.GetStageInfo,
                headerTopText = top, headerBottomText = bottom, measureButtonText = measureText
            });
            fsm.AddState("Run", new DemoController { demoGameObject = demoGo, currentAction = DemoController.ActionList.StartStage });
            fsm.AddState("Status", new DemoController
            {
                demoGameObject = demoGo, currentAction = DemoController.ActionList.CheckCurrentStageStatus,
                marriedFirstStageEvent = new FsmEvent("FIRST"), marriedMiddleStageEvent = new FsmEvent("MIDDLE"),
                marriedLastStageEvent = new FsmEvent("LAST"), lonelyLastStageEvent = new FsmEvent("LONELY")
            });
            // The three wait states are built the same way. Each shows the measure button
            // (sequence "0", one sub-option mask of 1 << 5 = 32) whose click raises NEXT, and each
            // sends PREV to Prev. Only their NEXT targets differ, set below.
            foreach (string wait in new[] { "First", "Middle", "Last" })
            {
                fsm.AddState(wait, new MeasureActions
                {
                    SEQUENCE = "0", SUB_OPTIONS_MASKS = new FsmInt[] { 1 << 5 },
                    measureButtonEvent = new FsmEvent("NEXT"), measureButtonText = measureText
                });
                fsm.AddTransition(wait, "PREV", "Prev");
            }
            fsm.AddState("Exit");
            fsm.AddTransition("Init", "FINISHED", "Next");
            fsm.AddTransition("Next", "FINISHED", "Info");
            fsm.AddTransition("Prev", "FINISHED", "Info");
            fsm.AddTransition("Info", "FINISHED", "Run");
            fsm.AddTransition("Run", "FINISHED", "Status");
            // Status chooses the wait state by the loaded stage's position: FIRST for stage one,
            // MIDDLE for stages between, LAST for the final one. LONELY has no transition here, so
            // this test never takes the single-stage path.
            fsm.AddTransition("Status", "FIRST", "First");
            fsm.AddTransition("Status", "MIDDLE", "Middle");
            fsm.AddTransition("Status", "LAST", "Last");
            fsm.AddTransition("First", "NEXT", "Next");
            fsm.AddTransition("Middle", "NEXT", "Next");
            fsm.AddTransition("Last", "NEXT", "Exit");

            // One step runs the whole chain Init → Next → Info → Run → Status → First, so every
            // assert below already sees stage one loaded, BOILER sent to logic and the headers
            // filled.
            EngineHost.Step();
            Assert.True(gui.MeasureButton.IsVisible());
            Assert.True(gui.StartButton.gameObject.activeSelf);
            Assert.True(gui.DemoButtons.Visible);
            Assert.Equal("First", owner.ActiveStateName);
            Assert.Equal("Boiler", logic.ActiveStateName);
            Assert.Equal("Превращение энергии в паровой турбине", top.Value);
            Assert.Equal("Котёл", bottom.Value);
            // The measure label depends on the stage's position: СТАРТ on the first, ДАЛЕЕ on a
            // middle one and ВЫХОД on the last, as the three checks after each click show.
            Assert.Equal("СТАРТ", gui.MeasureButton.GetText());

            // NEXT from First goes through Next, Info, Run and Status into Middle during the click
            // itself, so the asserts that follow need no extra step.
            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Middle", owner.ActiveStateName);
            Assert.Equal("Turbine", logic.ActiveStateName);
            Assert.Equal("Турбина", bottom.Value);
            Assert.Equal("ДАЛЕЕ", gui.MeasureButton.GetText());

            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Last", owner.ActiveStateName);
            Assert.Equal("Generator", logic.ActiveStateName);
            // Stage three has no stageName, so the bottom header is cleared to an empty string
            // rather than keeping Турбина from stage two.
            Assert.Equal(string.Empty, bottom.Value);
            Assert.Equal("ВЫХОД", gui.MeasureButton.GetText());

            // PREV leads through Prev, Info, Run and Status, so going back from Last lands in
            // Middle and sends TURBINE to logic again.
            EngineHost.Click(gui.DemoButtons.PreviousButton);
            Assert.Equal("Middle", owner.ActiveStateName);
            Assert.Equal("Turbine", logic.ActiveStateName);

            // Back past the first stage wraps to the last one.
            EngineHost.Click(gui.DemoButtons.PreviousButton);
            // Stage trace for the two clicks: Middle (2) → First (1), then back past stage 1 to
            // stage 3, so Status raises LAST and logic is sent GENERATOR.
            EngineHost.Click(gui.DemoButtons.PreviousButton);
            Assert.Equal("Last", owner.ActiveStateName);
            Assert.Equal("Generator", logic.ActiveStateName);

            // Last is the only state whose NEXT leads to Exit, and Exit has no actions or
            // transitions, so the FSM stays there.
            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Exit", owner.ActiveStateName);
        }
    }

    // Job 44, demo 07.21 (transformation of mechanical energy): the stage FSM's PM_Script_D0721 drops the duck (Click), whose
    // Energy turns potential into kinetic while it falls, GUI_logic scales the bars, and the floor's triger zone stops it;
    // stage two releases the spring (BlendShapesAndAnimCol) that throws the stone up, kinetic turning into potential.
    public class DemosTests
    {
        /// <summary>
        /// With worldPositionStays false, a child's local position, rotation and scale start at
        /// identity under its parent instead of keeping a world placement.
        /// </summary>
        static GameObject Make(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        /// <summary>
        /// The child order matters: Tip is child 0 and Label, which carries the
        /// SkinnedMeshRenderer, is child 1. The energy test reads the label through GetChild(1).
        /// </summary>
        static GameObject MakeArrow(string name)
        {
            GameObject arrow = Make(name);
            arrow.AddComponent<Animator>();
            Make("Tip", arrow.transform);
            Make("Label", arrow.transform).AddComponent<SkinnedMeshRenderer>();
            return arrow;
        }

        [Fact]
        public void EnergyDemoDropsTheDuckThenReleasesTheSpring()
        {
            EngineHost.Reset();
            // None of these objects is given to a component, yet the asserts read their Animator
            // flags, so the demo scripts must reach them by themselves. The test itself finds
            // kleshnya with GameObject.Find.
            Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
            Make("kleshnya").AddComponent<Animator>();
            GameObject strelka = MakeArrow("strelka");
            GameObject strelka1 = MakeArrow("strelka1");
            Make("point");
            Make("point2");

            // Stage one starts parked at (1000, 1000, 1000). The first check after running expects
            // the stage script to have moved it to the origin, and NEXT is later expected to park
            // it there again.
            Transform stepOne = Make("StepOne").transform;
            stepOne.localPosition = new Vector3(1000f, 1000f, 1000f);
            GameObject duck = Make("Utka", stepOne);
            duck.tag = "object";
            // The duck starts 2 units above its stage, with gravity off and its collider disabled,
            // so it can only fall once the stage starts it. A y between 0.5 and 1.7 after 0.32 s
            // shows it is falling but has not reached the floor yet.
            duck.transform.localPosition = new Vector3(0f, 2f, 0f);
            duck.AddComponent<Rigidbody>().useGravity = false;
            BoxCollider duckCollider = duck.AddComponent<BoxCollider>();
            duckCollider.size = new Vector3(0.2f, 0.2f, 0.2f);
            duckCollider.enabled = false;
            // With speed 100 on both Energy components, the asserts expect kinetic plus potential
            // to stay at 100 to three places while each body moves.
            Energy duckEnergy = duck.AddComponent<Energy>();
            duckEnergy.speed = 100;
            Click click = duck.AddComponent<Click>();
            GameObject floor = Make("Floor", stepOne);
            // The floor's trigger box is 0.4 high around the floor at y 0, so it spans -0.2 to
            // 0.2. The duck's 0.2 box meets it once the duck's centre is at about 0.3, and the
            // triger component is then expected to stop the fall and clear the energies.
            BoxCollider floorZone = floor.AddComponent<BoxCollider>();
            floorZone.isTrigger = true;
            floorZone.size = new Vector3(2f, 0.4f, 2f);
            floor.AddComponent<triger>();

            Transform stepTwo = Make("StepTwo").transform;
            stepTwo.localPosition = new Vector3(-1000f, 1000f, 1000f);
            GameObject spring = Make("Prujina", stepTwo);
            spring.AddComponent<SkinnedMeshRenderer>();
            GameObject plate = Make("Plate", spring.transform);
            Rigidbody plateBody = plate.AddComponent<Rigidbody>();
            plateBody.isKinematic = true;
            plateBody.useGravity = false;
            BlendShapesAndAnimCol springScript = spring.AddComponent<BlendShapesAndAnimCol>();
            // A blend value of 100 is the compressed start. The asserts expect it between 30 and
            // 45 after 0.32 s of stage two and at 0 after 0.4 s more.
            springScript._BlendShape = 100f;
            springScript.silaRazjatiya = 200f;
            Energy stoneEnergy = Make("Kamen", stepTwo).AddComponent<Energy>();
            stoneEnergy.speed = 100;

            // GUI_logic reads whichever stage its flag selects. With ActivateStepOne set it scales
            // Cube_Ek and Cube_Ep along z to the Click's ek and ep; after the flags are swapped it
            // follows the spring's ep.
            GUI_logic bars = Make("GUI").AddComponent<GUI_logic>();
            bars.StaepOne = click;
            bars.StepTwo = springScript;
            bars.Cube_Ek = Make("Ek");
            bars.Cube_Ep = Make("Ep");
            bars.ActivateStepOne = true;

            // Both FSM states hold a PM_Script_D0721 set up only by flags. StageOne starts the
            // drop, and StageTwo parks stage one again and brings stage two to (0, -0.3, 0), as
            // checked right after NEXT.
            var owner = Make("logic").AddComponent<PlayMakerFSM>();
            owner.Fsm.AddState("StageOne", new PM_Script_D0721 { ScriptStageOne = click, StepOne = stepOne.gameObject, ActivateStageOne = true });
            owner.Fsm.AddState("StageTwo", new PM_Script_D0721
            {
                ScriptStageTwo = springScript, StepOne = stepOne.gameObject, StepTwo = stepTwo.gameObject,
                ActivateStageTwo = true, ActivateNullPosStageTwo = true
            });
            owner.Fsm.AddTransition("StageOne", "NEXT", "StageTwo");

            // 16 frames of 0.02 s is 0.32 s of fall. Kinetic between 20 and 40 of the 100 total
            // means most of the duck's energy is still potential at this point.
            EngineHost.Run(16, 0.02f);
            Assert.Equal(Vector3.zero, stepOne.localPosition);
            Assert.True(GameObject.Find("kleshnya").GetComponent<Animator>().GetBool("srabotaet"));
            Assert.True(strelka1.GetComponent<Animator>().GetBool("pusk"));
            Assert.True(duck.transform.position.y < 1.7f && duck.transform.position.y > 0.5f);
            Assert.InRange(duckEnergy._EnergyKinetic, 20f, 40f);
            Assert.Equal(100f, duckEnergy._EnergyKinetic + duckEnergy._EnergyPotencial, 3);
            Assert.Equal(click.ek, bars.Cube_Ek.transform.localScale.z, 3);
            Assert.Equal(click.ep, bars.Cube_Ep.transform.localScale.z, 3);

            // 30 more frames (0.6 s) let the duck reach the floor's trigger. After that everything
            // is expected to be reset: both energies at 0, the Energy flags and Click.gotov down,
            // the arrow stopped and its label renderer hidden.
            EngineHost.Run(30, 0.02f);
            Assert.Equal(0f, duckEnergy._EnergyKinetic);
            Assert.Equal(0f, duckEnergy._EnergyPotencial);
            Assert.False(duckEnergy.kinetUp || duckEnergy.potencDown);
            Assert.False(click.gotov);
            Assert.False(strelka1.GetComponent<Animator>().GetBool("pusk"));
            Assert.False(strelka1.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled);
            Assert.False(springScript.pokFt);

            // NEXT swaps the stages during the call itself, since the position asserts run before
            // any further step. The bars' flags are switched by hand because nothing in this setup
            // does it for them.
            owner.SendEvent("NEXT");
            bars.ActivateStepOne = false;
            bars.ActivateStepTwo = true;
            Assert.Equal(new Vector3(1000f, 1000f, 1000f), stepOne.localPosition);
            Assert.Equal(new Vector3(0f, -0.3f, 0f), stepTwo.localPosition);
            // After 0.32 s of stage two the stone's kinetic energy is still 60–75 of the 100 it
            // was thrown with, so energy is moving from kinetic to potential, the reverse of stage
            // one.
            EngineHost.Run(16, 0.02f);
            Assert.True(strelka.GetComponent<Animator>().GetBool("pusk"));
            Assert.InRange(stoneEnergy._EnergyKinetic, 60f, 75f);
            Assert.Equal(100f, stoneEnergy._EnergyKinetic + stoneEnergy._EnergyPotencial, 3);
            Assert.InRange(springScript._BlendShape, 30f, 45f);
            Assert.Equal(springScript.ep, bars.Cube_Ep.transform.localScale.z, 3);
            // The plate's z follows the spring's blend weight as 0.3 - 0.0056 × weight, so it is
            // 0.3 at weight 0 and 0.3 - 0.56 = -0.26 at weight 100.
            Assert.Equal(0.3f - 0.0056f * spring.GetComponent<SkinnedMeshRenderer>().GetBlendShapeWeight(0), plate.transform.localPosition.z, 4);

            // 20 more frames (0.4 s) open the spring completely. The plate stays kinematic, and
            // the arrow's flag and the spring's gotov are cleared.
            EngineHost.Run(20, 0.02f);
            Assert.Equal(0f, springScript._BlendShape);
            Assert.True(plateBody.isKinematic);
            Assert.False(strelka.GetComponent<Animator>().GetBool("pusk"));
            Assert.False(springScript.gotov);
        }
        // Demo tuning fork: a click strikes with the hammer; the waves start at 0.3 s, the fork sounds at 1 s, the hammer hides
        // at 1.45 s, and later clicks strike no more. Slow motion off stops and clears the waves.
        [Fact]
        public void TuningForkStrikeFollowsItsTimeline()
        {
            EngineHost.Reset();
            // The system is stopped first, so its isPlaying checks below show only what
            // OnClickKamertone starts.
            ParticleSystem waves = Make("Particle System").AddComponent<ParticleSystem>();
            waves.Stop();
            GameObject hammer = Make("molotochek");
            Animator hammerAnimator = hammer.AddComponent<Animator>();
            MeshRenderer hammerMesh = Make("Mesh", hammer.transform).AddComponent<MeshRenderer>();
            // The hammer mesh starts hidden. The click is expected to show it until the 1.45 s
            // mark.
            hammerMesh.enabled = false;
            GameObject fork = Make("Kamerton");
            Animator forkAnimator = fork.AddComponent<Animator>();
            // Four fork parts are made: renderers 0 and 1 on, 2 and 3 off. After slow motion is
            // turned off, part 3's renderer is expected on.
            for (int i = 0; i < 4; i++)
            {
                Make("Part" + i, fork.transform).AddComponent<SkinnedMeshRenderer>().enabled = i < 2;
            }
            OnClickKamertone kamertone = fork.AddComponent<OnClickKamertone>();
            // A step before any click, the fork's Animator is expected to be disabled; it only
            // turns on at the 1 s sounding time.
            EngineHost.Step(0.05f);
            Assert.False(forkAnimator.enabled);

            // Time trace at 0.05 s a step: the step after the click ends at 0.05 s, before the
            // waves (0.3 s). Six more steps reach 0.35 s and the waves play; fourteen more reach
            // 1.05 s, past the 1 s sound; ten more reach 1.55 s, past the 1.45 s hide.
            EngineHost.Click(fork);
            EngineHost.Step(0.05f);
            Assert.True(hammerMesh.enabled);
            Assert.True(hammerAnimator.GetBool("udar"));
            Assert.False(waves.isPlaying);
            EngineHost.Run(6, 0.05f);
            Assert.True(waves.isPlaying);
            Assert.False(forkAnimator.enabled);
            EngineHost.Run(14, 0.05f);
            Assert.True(forkAnimator.enabled);
            // smena is 0.6 while slow motion is on. It is expected to drop to 0.3 once
            // SetSlomo(false) is called below.
            Assert.Equal(0.6f, forkAnimator.GetFloat("smena"));
            Assert.True(hammerMesh.enabled);
            EngineHost.Run(10, 0.05f);
            Assert.False(hammerMesh.enabled);
            Assert.False(hammerAnimator.GetBool("udar"));

            kamertone.SetSlomo(false);
            Assert.False(waves.isPlaying);
            Assert.Equal(0.3f, forkAnimator.GetFloat("smena"));
            Assert.True(fork.transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().enabled);
            // A click after the strike has finished brings nothing back over 0.5 s: the hammer
            // stays hidden and the waves stay stopped.
            EngineHost.Click(fork);
            EngineHost.Run(10, 0.05f);
            Assert.False(hammerMesh.enabled);
            Assert.False(waves.isPlaying);
        }

        // A click with the real mouse: the engine's OnMouseDown/OnMouseUp through the main camera's ray (EngineHost.Click would
        // also send NGUI's OnPress, which a 3D button under no UICamera doesn't get).
        static void MouseClick(GameObject go)
        {
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(go.transform.position));
            EngineHost.MouseDown(0);
            // Each button change gets its own step, so the press and the release are handled on
            // separate frames.
            EngineHost.Step(0.02f);
            EngineHost.MouseUp(0);
            EngineHost.Step(0.02f);
        }

        // The relay demo: a plug in either cleat opens the cover (Relay.IsOpen); only then does the button press the
        // armature ("magnetic" forward, then back), the clip's end event switches the lamp, which fades its material in; pulling
        // the plug closes the cover, resets the button and fades the lamp out.
        [Fact]
        public void PluggedRelayPressesTheArmatureAndTheLampFades()
        {
            EngineHost.Reset();
            GameObject relayGo = new GameObject("Relay");
            // The Animation holds a single empty clip named magnetic. The test reads its direction
            // from its speed: 1 forward when pressed, -1 back when released.
            Animation anim = relayGo.AddComponent<Animation>();
            anim.AddClip(new AnimationClip(), "magnetic");
            Relay relay = relayGo.AddComponent<Relay>();
            // Only cleat1 gets a trigger collider and the plug as its target. Cleat2 sits 5 units
            // away with neither, so in this test only cleat1 can open the cover.
            relay.cleat1 = new GameObject("Cleat1").AddComponent<Cleat>();
            relay.cleat1.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            relay.cleat2 = new GameObject("Cleat2").AddComponent<Cleat>();
            relay.cleat2.transform.position = new Vector3(5f, 0f, 0f);
            // The camera at z -10 faces +z, so the button at (-3, 0, 0.27) is in view and
            // MouseClick's ray from its screen point hits the button's box collider.
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            relay.button = new GameObject("Button").AddComponent<ClickOnObject>();
            relay.button.transform.localPosition = new Vector3(-3f, 0f, 0.27f);
            relay.button.gameObject.AddComponent<BoxCollider>();
            relay.cover = new GameObject("Cover");
            relay.lamp = new GameObject("Lamp").AddComponent<RelayLamp>();
            // The tint starts yellow with alpha 1, yet after the first step alpha is expected at
            // 0, so the lamp is expected to set its own starting alpha and fade from there.
            relay.lamp.lightingMaterial = new Material(Shader.Find("Particles/Additive"));
            relay.lamp.lightingMaterial.SetColor("_TintColor", new Color(1f, 1f, 0f, 1f));
            GameObject plug = new GameObject("Plug");
            // The plug starts 3 units above cleat1, outside the trigger. It is kinematic, so
            // moving its transform by hand is what places it.
            plug.transform.position = new Vector3(0f, 3f, 0f);
            plug.AddComponent<BoxCollider>();
            plug.AddComponent<Rigidbody>().isKinematic = true;
            relay.cleat1.target = plug;
            EngineHost.Step();
            Assert.Equal(0f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);

            // Pressing while the cover is still closed does nothing: no clip plays and IsOpen
            // stays false.
            MouseClick(relay.button.gameObject);
            Assert.False(anim.isPlaying);
            Assert.False(relay.IsOpen);

            // Moving the plug to the origin puts it inside cleat1's trigger. One physics step
            // later the cover is expected open.
            plug.transform.position = Vector3.zero;
            EngineHost.Step(0.02f);
            Assert.True(relay.IsOpen);
            // Comparing the eulerAngles of a built quaternion, instead of the raw numbers, keeps
            // -90 versus 270 and other equivalent angle triples from failing the check.
            Assert.Equal(Quaternion.Euler(-90f, 180f, 180f).eulerAngles, relay.cover.transform.localRotation.eulerAngles);

            // Press with the cover open: the clip plays forward at speed 1, and the button sinks
            // from z 0.27 to 0.25.
            MouseClick(relay.button.gameObject);
            Assert.True(anim.IsPlaying("magnetic"));
            Assert.Equal(1f, anim["magnetic"].speed);
            Assert.Equal(0.25f, relay.button.transform.localPosition.z);
            // The clip is empty and has no animation events, so the test calls EndAnimation
            // itself. The lamp is then expected to be switched on and to fade to full alpha within
            // 0.4 s.
            relay.EndAnimation();
            EngineHost.Run(20, 0.02f);
            Assert.True(relay.lamp.IsSwitched);
            Assert.Equal(1f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);

            // A second press releases the armature: the clip plays backwards (speed -1) and the
            // button goes back up to 0.27.
            MouseClick(relay.button.gameObject);
            Assert.Equal(-1f, anim["magnetic"].speed);
            Assert.Equal(0.27f, relay.button.transform.localPosition.z);

            // Pulling the plug out of the trigger is expected, within 0.4 s, to close the cover,
            // switch the lamp off and fade its alpha back to 0.
            plug.transform.position = new Vector3(0f, 3f, 0f);
            EngineHost.Run(20, 0.02f);
            Assert.False(relay.IsOpen);
            Assert.False(relay.lamp.IsSwitched);
            Assert.Equal(0f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);
        }

        // A stage object as a demo's prefab holds it, under a parent (several stages under one ObjectSwitcher).
        static GameObject MakeStage(string name, Transform parent, bool animated)
        {
            GameObject stage = Make(name, parent);
            if (animated)
            {
                // Animated stages carry both Take 001 and idle, so the asserts can tell which one
                // a demo chose to play.
                Animation anim = stage.AddComponent<Animation>();
                anim.AddClip(new AnimationClip(), "Take 001");
                anim.AddClip(new AnimationClip(), "idle");
            }
            return stage;
        }

        // Demos whose stages sit under an ObjectSwitcher and start by the FSM's StartScene/NextStage messages: 08.xx plays the
        // active stage's clip, 09.18 plays it or sends its message (a particle burst), Rutherford's flows turn on, the
        // transcalency stages light their burners, and a scaled stage blends its clip by the distance to its target.
        [Fact]
        public void SwitcherDemosStartTheActiveStage()
        {
            EngineHost.Reset();
            GameObject d08 = Make("Demo08");
            // The children exist before ObjectSwitcher is added. The asserts expect A_Magnet to be
            // the active stage at start, and NextStage to deactivate it and activate B_Coil.
            Animation first = MakeStage("A_Magnet", d08.transform, true).GetComponent<Animation>();
            GameObject second = MakeStage("B_Coil", d08.transform, true);
            d08.AddComponent<ObjectSwitcher>();
            d08.AddComponent<Demo_08_>();

            GameObject d0918 = Make("Demo0918");
            MakeStage("A_Chain", d0918.transform, true);
            // B_Burst has no clip but holds a Demo_09_18_Basic_all with a receiver and the message
            // Call. As the active stage, StartScene sends Call to the explosion, which emits 1000
            // sparks. A_Chain has a clip and a Basic_all without a receiver, so it only plays.
            Demo_09_18_Basic_all burst = MakeStage("B_Burst", d0918.transform, false).AddComponent<Demo_09_18_Basic_all>();
            d0918.transform.GetChild(0).gameObject.AddComponent<Demo_09_18_Basic_all>();
            Demo_09_18_ParticleControll explosion = Make("Explosion").AddComponent<Demo_09_18_ParticleControll>();
            explosion.ParticleObject = new[] { Make("Sparks").AddComponent<ParticleSystem>() };
            explosion.ParticleObject[0].Stop();
            burst.reciver = explosion.gameObject;
            burst.message = "Call";
            d0918.AddComponent<ObjectSwitcher>();
            d0918.AddComponent<Demo_09_18_Logic>();

            GameObject rezerf = Make("Rezerf");
            MakeStage("A_Flow", rezerf.transform, false);
            MakeStage("B_Foil", rezerf.transform, false);
            rezerf.AddComponent<ObjectSwitcher>();
            Demo_07_Rezerf rezerfDemo = rezerf.AddComponent<Demo_07_Rezerf>();
            // The Alpha system is expected to stop emitting after the first step and to emit again
            // on StartScene.
            rezerfDemo.pflow = new[] { Make("Alpha").AddComponent<ParticleSystem>() };

            GameObject transc = Make("Transcalency");
            // Each transcalency stage has a clip, its own light and its own emitter. Only
            // burners[0], the first and active stage, is checked after startScene.
            Demo_transcalency[] burners = new Demo_transcalency[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject stage = MakeStage((char)('A' + i) + "_Rod", transc.transform, true);
                burners[i] = stage.AddComponent<Demo_transcalency>();
                burners[i].flame_light = Make("Light" + i).AddComponent<Light>();
                burners[i].flame_element = new[] { Make("Flame" + i).AddComponent<ParticleEmitter>() };
            }
            transc.AddComponent<ObjectSwitcher>();
            transc.AddComponent<Demo_transc_main>();
            GameObject scaled = Make("Scaled");
            scaled.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            scaled.GetComponent<Animation>().AddClip(new AnimationClip(), "idle");
            // The target is 0.25 from the scaled object. After one step the weight of Take 001 is
            // asserted at 0.5, so that distance is expected to give a half blend.
            Demo_transc_scaled scaling = scaled.AddComponent<Demo_transc_scaled>();
            scaling.target = Make("Target").transform;
            scaling.target.position = new Vector3(0.25f, 0f, 0f);

            EngineHost.Step();
            Assert.False(rezerfDemo.pflow[0].enableEmission);
            Assert.False(burners[0].flame_light.enabled);
            Assert.False(burners[0].flame_element[0].emit);
            Assert.True(burners[0].GetComponent<Animation>().IsPlaying("idle"));
            // Four places are enough because the weight is a float computed from a distance.
            Assert.Equal(0.5f, scaled.GetComponent<Animation>()["Take 001"].weight, 4);

            d08.SendMessage("StartScene");
            Assert.True(first.isPlaying);
            d08.SendMessage("NextStage");
            Assert.False(first.gameObject.activeSelf);
            Assert.True(second.activeSelf);

            // As the first stage, A_Chain plays its clip and no particles are emitted. After
            // NextStage the second StartScene reaches B_Burst's message, and the count jumps to
            // 1000.
            d0918.SendMessage("StartScene");
            Assert.True(d0918.transform.GetChild(0).GetComponent<Animation>().isPlaying);
            Assert.Equal(0, explosion.ParticleObject[0].particleCount);
            d0918.SendMessage("NextStage");
            d0918.SendMessage("StartScene");
            Assert.Equal(1000, explosion.ParticleObject[0].particleCount);
            // SlowMotion is expected to set the global Time.timeScale to 0.2, and ReturnScale to
            // set it back to 1.
            d0918.SendMessage("SlowMotion");
            Assert.Equal(0.2f, Time.timeScale);
            d0918.SendMessage("ReturnScale");
            Assert.Equal(1f, Time.timeScale);

            rezerf.SendMessage("StartScene");
            Assert.True(rezerfDemo.pflow[0].enableEmission);
            rezerf.SendMessage("NextStage");
            Assert.Equal("B_Foil", rezerf.GetComponent<ObjectSwitcher>().GetActiveGameObject().name);

            // The transcalency demo is started by a lower-case startScene; SendMessage matches
            // names case-sensitively, so StartScene would not reach the same method.
            transc.SendMessage("startScene");
            Assert.True(burners[0].flame_light.enabled);
            Assert.True(burners[0].flame_element[0].emit);
            Assert.True(burners[0].GetComponent<Animation>().IsPlaying("Take 001"));

            // The target moves to 0.05, then to 5, one step each. Take 001 must still be playing
            // at the end and idle must not.
            scaling.target.position = new Vector3(0.05f, 0f, 0f);
            EngineHost.Step();
            scaling.target.position = new Vector3(5f, 0f, 0f);
            EngineHost.Step();
            Assert.True(scaled.GetComponent<Animation>().IsPlaying("Take 001"));
            Assert.False(scaled.GetComponent<Animation>().IsPlaying("idle"));
        }

        // Demos that ramp particles up: 07.19's steam turbine (burner, boiling, steam; the turbine speeds up once the steam
        // passes a fifth of its top rate and the lamps brighten with it), 08.23's flags, 07.14's systems one by one, 07.AC's
        // smoke, 07.ax's pulses and the magnetic-field demo dem_00_XX (intro, then arrows, tint and field).
        [Fact]
        public void ParticleDemosRampAndBurst()
        {
            EngineHost.Reset();
            Demo_07_19_Controller steam = Make("Controller").AddComponent<Demo_07_19_Controller>();
            steam.turbine = Make("Turbine").AddComponent<RevolvesAroundZ>();
            steam.burnerFlame = Make("Burner").AddComponent<ParticleEmitter>();
            // Everything starts off: the flame does not emit, the steam is disabled with rate 1,
            // and boiling has rate 0. Execute is what turns them on.
            steam.burnerFlame.emit = false;
            steam.pusherSteam = Make("Steam").AddComponent<ParticleSystem>();
            steam.pusherSteam.enableEmission = false;
            steam.pusherSteam.emissionRate = 1f;
            steam.boilingWater = Make("Boiling").AddComponent<ParticleSystem>();
            steam.boilingWater.emissionRate = 0f;
            // Each lamp gets its own Additive material. Its _TintColor alpha is expected at 0
            // after the first step, and later to equal the turbine's speed with its sign flipped.
            GameObject[] lamps = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                lamps[i] = Make("Lamp" + i);
                lamps[i].AddComponent<MeshRenderer>().material = new Material(Shader.Find("Particles/Additive"));
            }
            steam.lamp1 = lamps[0];
            steam.lamp2 = lamps[1];
            steam.lamp3 = lamps[2];

            Demo_08_23_Controller flags = Make("Demo0823").AddComponent<Demo_08_23_Controller>();
            flags.animatedObject = Make("Animated");
            flags.animatedObject.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            flags.firstSystem = Make("First").AddComponent<ParticleSystem>();
            flags.secondSystem = Make("Second").AddComponent<ParticleSystem>();
            flags.secondSystem.enableEmission = false;

            D07_14_logic oneByOne = Make("Demo0714").AddComponent<D07_14_logic>();
            oneByOne.s = new[] { Make("S0").AddComponent<ParticleSystem>(), Make("S1").AddComponent<ParticleSystem>() };
            Demo_07_AC smoke = Make("Demo07AC").AddComponent<Demo_07_AC>();
            smoke.s = Make("Smoke").AddComponent<ParticleEmitter>();
            smoke.p = Make("Haze").AddComponent<ParticleSystem>();
            Demo_07_ax_scene pulses = Make("Demo07ax").AddComponent<Demo_07_ax_scene>();
            pulses.emit = new[] { Make("Pulse").AddComponent<ParticleEmitter>() };

            GameObject field = Make("FieldDemo");
            Animation fieldAnim = field.AddComponent<Animation>();
            fieldAnim.AddClip(new AnimationClip(), "intro");
            fieldAnim.AddClip(new AnimationClip(), "working");
            dem_00_XX.StartDemo fieldDemo = field.AddComponent<dem_00_XX.StartDemo>();
            fieldDemo.magnField = Make("Field").AddComponent<ParticleSystem>();
            fieldDemo.energy = new Material(Shader.Find("Particles/Additive"));
            GameObject arrow = Make("Arrow");
            arrow.AddComponent<MeshRenderer>();
            fieldDemo.arrows = new[] { arrow.transform };

            EngineHost.Step(0.02f);
            Assert.Equal(0f, lamps[0].GetComponent<Renderer>().material.GetColor("_TintColor").a);
            Assert.False(flags.firstSystem.isPlaying);
            Assert.False(oneByOne.s[0].isPlaying);
            Assert.False(smoke.p.enableEmission);
            Assert.False(pulses.emit[0].emit);
            Assert.False(arrow.GetComponent<Renderer>().enabled);
            Assert.False(fieldDemo.magnField.enableEmission);

            // Execute starts the burner and the steam at once; the asserts follow the call with no
            // step in between.
            steam.Execute();
            Assert.True(steam.burnerFlame.emit);
            Assert.True(steam.pusherSteam.enableEmission);
            // Over 200 frames the steam rate reaches 50–51. The turbine gains only from frame 117
            // on, so for 200 - 117 = 83 frames, giving speed -0.083, and lamp 3's alpha is 0.083.
            EngineHost.Run(200, 0.02f);
            Assert.InRange(steam.pusherSteam.emissionRate, 50f, 51f);
            // 1.02^n passes 10 after 117 frames; from then the turbine gains 0.001 a frame.
            Assert.Equal(-0.001f * 83, steam.turbine.speed, 3);
            Assert.Equal(-steam.turbine.speed, lamps[2].GetComponent<Renderer>().material.GetColor("_TintColor").a, 5);
            Assert.True(steam.boilingWater.emissionRate > 60f);
            Assert.NotEqual(Quaternion.identity, steam.turbine.transform.localRotation);
            // After Stop the turbine's speed is expected to stay exactly the same over 10 more
            // frames, and the burner stops emitting.
            steam.Stop();
            float speed = steam.turbine.speed;
            EngineHost.Run(10, 0.02f);
            Assert.Equal(speed, steam.turbine.speed);
            Assert.False(steam.burnerFlame.emit);

            // Begin plays the animated object at once. The two enable flags are read when a frame
            // runs, so each change of flags needs a step before its assert.
            flags.SendMessage("Begin");
            Assert.True(flags.animatedObject.GetComponent<Animation>().isPlaying);
            flags.secondEnable = true;
            EngineHost.Step(0.02f);
            Assert.True(flags.secondSystem.isPlaying && flags.secondSystem.enableEmission);
            flags.firstEnable = true;
            flags.secondEnable = false;
            EngineHost.Step(0.02f);
            Assert.True(flags.firstSystem.isPlaying);
            Assert.False(flags.secondSystem.isPlaying);

            // The first call starts s[0] only. After three calls s[1] is also playing.
            oneByOne.SendMessage("enableEmission");
            Assert.True(oneByOne.s[0].isPlaying);
            Assert.False(oneByOne.s[1].isPlaying);
            oneByOne.SendMessage("enableEmission");
            oneByOne.SendMessage("enableEmission");
            Assert.True(oneByOne.s[1].isPlaying);

            // activateSmoke emits a burst of 1000 from the emitter and turns the haze's emission
            // on; deactivateSmoke turns only the haze off.
            smoke.SendMessage("activateSmoke");
            Assert.Equal(1000, smoke.s.particleCount);
            Assert.True(smoke.p.enableEmission);
            smoke.SendMessage("deactivateSmoke");
            Assert.False(smoke.p.enableEmission);

            // Any count from 20 to 39 particles is accepted for one pulse.
            pulses.SendMessage("Pulse");
            Assert.InRange(pulses.emit[0].particleCount, 20, 39);

            // 10 frames of 0.02 s put intro at 0.2 s. Turning the object off and on again is
            // expected to keep that time rather than restart the clip.
            fieldDemo.StartScene();
            Assert.True(fieldAnim.IsPlaying("intro"));
            EngineHost.Run(10, 0.02f);
            field.SetActive(false);
            field.SetActive(true);
            Assert.Equal(0.2f, fieldAnim["intro"].time, 3);
            // NextStage switches to working, shows the arrows, tints the energy material blue and
            // starts the field's emission, all during the call.
            fieldDemo.NextStage();
            Assert.True(fieldAnim.IsPlaying("working"));
            Assert.True(arrow.GetComponent<Renderer>().enabled);
            Assert.Equal(Color.blue, fieldDemo.energy.GetColor("_TintColor"));
            Assert.True(fieldDemo.magnField.enableEmission);
        }

        // Demo 08.05 (water and a balloon): a stage without a clip hands its Dummy001 water to Water_Dynamic, which hides it
        // and, on StartScene, shows one drop a step while the stream flows, then sets ready; only then does NextStage move
        // on, to an animated stage whose meshes show and whose clip plays.
        [Fact]
        public void WaterDemoFillsDropByDropBeforeTheNextStage()
        {
            EngineHost.Reset();
            GameObject stages = Make("Stages");
            // A_Pour has no Animation and a Dummy001 child holding three drop renderers; that
            // missing clip is what makes it a water stage. B_Heat has a clip and a hidden mesh.
            GameObject pour = Make("A_Pour", stages.transform);
            Transform dummy = Make("Dummy001", pour.transform).transform;
            MeshRenderer[] drops = new MeshRenderer[3];
            for (int i = 0; i < 3; i++)
            {
                drops[i] = Make("Drop" + i, dummy).AddComponent<MeshRenderer>();
            }
            GameObject heat = Make("B_Heat", stages.transform);
            heat.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            MeshRenderer heatMesh = Make("Mesh", heat.transform).AddComponent<MeshRenderer>();
            heatMesh.enabled = false;
            ObjectSwitcher switcher = stages.AddComponent<ObjectSwitcher>();

            GameObject logicGo = Make("logic");
            Demo_08_05_logic logic = logicGo.AddComponent<Demo_08_05_logic>();
            // logic and water point at each other: water.k is the logic and logic.waterController
            // is the water. The stream's maxEnergy of 0.7 is expected to be zeroed at start and
            // restored by startScene.
            Water_Dynamic water = logicGo.AddComponent<Water_Dynamic>();
            water.k = logic;
            water.s = Make("Stream").AddComponent<ParticleEmitter>();
            water.s.maxEnergy = 0.7f;
            logic.s = switcher;
            logic.waterController = water;
            logic.waterObject = Make("Balloon");
            Animation balloon = logic.waterObject.AddComponent<Animation>();
            balloon.AddClip(new AnimationClip(), "baloon");
            balloon.AddClip(new AnimationClip(), "idle");
            EngineHost.Step(0.05f);
            Assert.Equal(0f, water.s.maxEnergy);

            // init hands Dummy001 to the water controller, which hides every drop. nextStage then
            // makes the first stage, A_Pour, the active one.
            logic.init();
            Assert.Same(dummy, water.water);
            Assert.All(drops, d => Assert.False(d.enabled));
            logic.nextStage();
            Assert.Same(pour, switcher.GetActiveGameObject());

            // startScene plays baloon, restores the stream's 0.7 and shows drop 0 at once. ready
            // stays false while drops remain hidden.
            logic.startScene();
            Assert.True(balloon.IsPlaying("baloon"));
            Assert.Equal(0.7f, water.s.maxEnergy);
            Assert.True(drops[0].enabled);
            Assert.False(drops[1].enabled);
            Assert.False(logic.ready);
            // Drop 1 is on after two 0.06 s steps and drop 2 after two more. With the last drop
            // shown, ready is set and the stream's maxEnergy is 0 again.
            EngineHost.Run(2, 0.06f);
            Assert.True(drops[1].enabled);
            Assert.False(drops[2].enabled);
            EngineHost.Run(2, 0.06f);
            Assert.True(drops[2].enabled);
            Assert.True(logic.ready);
            Assert.Equal(0f, water.s.maxEnergy);

            // Moving on puts the balloon back on idle. startScene on the animated B_Heat shows its
            // mesh and plays its clip together with the balloon's.
            logic.nextStage();
            Assert.Same(heat, switcher.GetActiveGameObject());
            Assert.True(balloon.IsPlaying("idle"));
            logic.startScene();
            Assert.True(heatMesh.enabled);
            Assert.True(heat.GetComponent<Animation>().isPlaying);
            Assert.True(balloon.IsPlaying("baloon"));
        }

        // Molecular motion: 08.13's GenerateVolume fills a grid, and at the slider's rate each tick sends molecules flying
        // (Demo_08_13) until they pass the height and respawn animated in their slot; 08.03's movers wait for Run, then push
        // their bodies about; 08.26's grains jitter about their home.
        [Fact]
        public void MoleculesFlyAndRespawnInTheirSlots()
        {
            EngineHost.Reset();
            // The template sits under an inactive parent, so it never runs by itself. Its mesh's
            // Animation and its RandomRot start disabled, and each respawned copy is expected to
            // have both enabled.
            GameObject templates = Make("Templates");
            templates.SetActive(false);
            GameObject molecule = Make("Molecule", templates.transform);
            Animation spin = Make("Mesh", molecule.transform).AddComponent<Animation>();
            spin.enabled = false;
            molecule.AddComponent<RandomRot>().enabled = false;

            // Slider value 1 is the rate at which molecules are sent flying. It is set to 0 later
            // to stop new flights while the fliers finish.
            Slider slider = Make("Slider").AddComponent<Slider>();
            slider.value = 1f;
            GameObject volumeGo = Make("Volume");
            GenerateVolume volume = volumeGo.AddComponent<GenerateVolume>();
            volume.slider = slider;
            volume.obj = molecule;
            // A grid 2 wide, 1 high and 2 deep holds 4 molecules. The last child's asserted (0.5,
            // 0, 0.5) is cell (1, 1) shifted by the offset (-0.5, -0.5) in x and z.
            volume.width = 2;
            volume.height = 1;
            volume.depht = 2;
            volume.heightFly = 0.5f;
            volume.offset = new Vector2(-0.5f, -0.5f);

            GameObject gas = Make("Gas");
            Rigidbody[] bodies = new Rigidbody[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject particle = Make("P" + i, gas.transform);
                particle.transform.localPosition = new Vector3(i * 3f, 0f, 0f);
                bodies[i] = particle.AddComponent<Rigidbody>();
                bodies[i].useGravity = false;
                // Each gas particle's movement script is expected to stay disabled until
                // D08_03_MotionControll.Run is called.
                particle.AddComponent<Demo_rndmDir_movement>().temperature = 50f;
            }
            D08_03_MotionControll motion = gas.AddComponent<D08_03_MotionControll>();
            Demo_08_26 grain = Make("Grain").AddComponent<Demo_08_26>();
            grain.transform.localPosition = new Vector3(5f, 5f, 5f);
            grain.Speed = 1f;

            EngineHost.Step();
            Assert.Equal(4, volumeGo.transform.childCount);
            Assert.Equal(new Vector3(0.5f, 0f, 0.5f), volumeGo.transform.GetChild(3).localPosition);
            Assert.All(bodies, b => Assert.False(b.GetComponent<Demo_rndmDir_movement>().enabled));
            GameObject[] originals = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                originals[i] = volumeGo.transform.GetChild(i).gameObject;
            }
            // After 30 frames at rate 1, every original molecule has been sent flying and carries
            // a Demo_08_13.
            EngineHost.Run(30);
            Assert.All(originals, o => Assert.NotNull(o.GetComponent<Demo_08_13>()));
            slider.value = 0f;
            EngineHost.Run(20);

            // With the slider at 0, the 20 + 180 frames let each flier pass heightFly 0.5 and be
            // destroyed. Four fresh copies then sit in the grid at y 0, without Demo_08_13 and
            // with their animation and rotation on.
            EngineHost.Run(180);
            Assert.All(originals, o => Assert.True(o == null));
            Assert.Equal(4, volumeGo.transform.childCount);
            for (int i = 0; i < 4; i++)
            {
                Transform respawned = volumeGo.transform.GetChild(i);
                Assert.Null(respawned.GetComponent<Demo_08_13>());
                Assert.Equal(0f, respawned.localPosition.y);
                Assert.True(respawned.GetChild(0).GetComponent<Animation>().enabled);
                Assert.True(respawned.GetComponent<RandomRot>().enabled);
            }
            // Run was never called, so the gas bodies have not moved and their velocity is still
            // zero.
            Assert.All(bodies, b => Assert.Equal(Vector3.zero, b.velocity));
            // The grain jitters at Speed 1 and is expected to stay within 0.1 of its home at (5,
            // 5, 5); the 1e-4 covers float error at the edge.
            Assert.InRange(Vector3.Distance(grain.transform.localPosition, new Vector3(5f, 5f, 5f)), 0f, 0.1f + 1e-4f);

            // After Run, 10 frames are enough for every body to be moving.
            motion.Run();
            EngineHost.Run(10, 0.02f);
            Assert.All(bodies, b => Assert.True(b.velocity.magnitude > 0f));
        }

        // Demo 08 momentum arrows: each moving body draws its own copy of the arrow prefab, mass times velocity long
        // (D08_DrawImpuls), its projection on the body's side axis (D08_DrawImpulsFixedDirection) or always (D08_DrawInpuls);
        // at rest the first two hide theirs.
        [Fact]
        public void MomentumArrowsFollowMovingBodies()
        {
            EngineHost.Reset();
            // The arrow template sits under an inactive parent. Each D08_ component is expected to
            // instantiate its own copy under its body; GetComponentInChildren(true) finds those
            // copies even while they are inactive.
            GameObject prefabs = Make("Prefabs");
            prefabs.SetActive(false);
            GameObject arrowTemplate = Make("Arrow", prefabs.transform);
            ArrowSetPosition arrow = arrowTemplate.AddComponent<ArrowSetPosition>();
            arrow.StartPos = Make("Start", arrowTemplate.transform).transform;
            arrow.EndPos = Make("End", arrowTemplate.transform).transform;
            arrow.EndPos.localPosition = new Vector3(0f, 1f, 0f);

            Rigidbody free = Make("Free").AddComponent<Rigidbody>();
            free.gameObject.AddComponent<D08_DrawImpuls>().ImpulseArrow = arrow;
            Rigidbody side = Make("Side").AddComponent<Rigidbody>();
            side.gameObject.AddComponent<D08_DrawImpulsFixedDirection>().ImpulseArrow = arrow;
            Rigidbody always = Make("Always").AddComponent<Rigidbody>();
            always.gameObject.AddComponent<D08_DrawInpuls>().ImpulseArrow = arrow;
            // All three bodies have mass 2, so momentum is twice the velocity: free at (1, 0, 0)
            // draws (2, 0, 0), and always at (0, 1, 0) draws (0, 2, 0).
            foreach (Rigidbody body in new[] { free, side, always })
            {
                body.useGravity = false;
                body.mass = 2f;
            }
            side.transform.position = new Vector3(0f, 0f, 5f);
            always.transform.position = new Vector3(0f, 0f, 10f);
            EngineHost.Run(3, 0.02f);

            free.velocity = new Vector3(1f, 0f, 0f);
            // side moves along z, which has no part along its side axis, so its arrow stays
            // hidden. At (-1, 0, 0) later its projection is (-2, 0, 0) and the arrow shows.
            side.velocity = new Vector3(0f, 0f, 3f);
            always.velocity = new Vector3(0f, 1f, 0f);
            EngineHost.Run(3, 0.02f);
            ArrowSetPosition freeArrow = free.GetComponentInChildren<ArrowSetPosition>(true);
            Assert.True(freeArrow.gameObject.activeSelf);
            Assert.Equal(free.position, freeArrow.StartPos.position);
            AssertNear(new Vector3(2f, 0f, 0f), freeArrow.EndPos.position - freeArrow.StartPos.position);
            Assert.False(side.GetComponentInChildren<ArrowSetPosition>(true).gameObject.activeSelf);
            ArrowSetPosition alwaysArrow = always.GetComponentInChildren<ArrowSetPosition>(true);
            AssertNear(new Vector3(0f, 2f, 0f), alwaysArrow.EndPos.position - alwaysArrow.StartPos.position);

            // At rest free hides its arrow, while always keeps its arrow active with zero length.
            free.velocity = Vector3.zero;
            side.velocity = new Vector3(-1f, 0f, 0f);
            always.velocity = Vector3.zero;
            EngineHost.Run(2, 0.02f);
            Assert.False(freeArrow.gameObject.activeSelf);
            ArrowSetPosition sideArrow = side.GetComponentInChildren<ArrowSetPosition>(true);
            Assert.True(sideArrow.gameObject.activeSelf);
            AssertNear(new Vector3(-2f, 0f, 0f), sideArrow.EndPos.position - sideArrow.StartPos.position);
            Assert.True(alwaysArrow.gameObject.activeSelf);
            AssertNear(Vector3.zero, alwaysArrow.EndPos.position - alwaysArrow.StartPos.position);
        }

        /// <summary>
        /// Vectors are compared within 0.001 instead of with Vector3 equality, and both values go
        /// into the failure message.
        /// </summary>
        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }

        // Falling and gravity demos: 09.03's FSM flags release the sheets, balls and weights, put them back and thicken the
        // air; 09.07 turns the scene's gravity with its frame (set back when a level loads), pushes a body off-centre and
        // orbits the Earth about its parent.
        [Fact]
        public void FallingDemosReleaseResetAndTurnGravity()
        {
            EngineHost.Reset();
            // Physics.gravity is global. Its starting value is kept so the last assert can check
            // that loading a level restores it after Demo_09_07Gravity has changed it.
            Vector3 defaultGravity = Physics.gravity;
            EngineHost.RegisterScene("Demo 09.07", () => { });
            D09_03_Logic drop = Make("logic").AddComponent<D09_03_Logic>();
            // Six kinematic bodies sit at y 10 with x equal to their index and drag 1. Before
            // activateGravity nothing falls: ball one is still at y 10 after 5 frames.
            Rigidbody[] bodies = new Rigidbody[6];
            for (int i = 0; i < 6; i++)
            {
                bodies[i] = Make("Body" + i).AddComponent<Rigidbody>();
                bodies[i].transform.localPosition = new Vector3(i, 10f, 0f);
                bodies[i].isKinematic = true;
                bodies[i].drag = 1f;
            }
            drop.SheetOwn = bodies[0].gameObject;
            drop.SheetTwo = bodies[1].gameObject;
            drop.BallOwn = bodies[2].gameObject;
            drop.BallTwo = bodies[3].gameObject;
            drop.WeightOwn = bodies[4].gameObject;
            drop.WeightTwo = bodies[5].gameObject;
            EngineHost.Run(5, 0.02f);
            Assert.Equal(10f, bodies[2].position.y);

            // activateGravity makes all six non-kinematic; 0.4 s later ball one has dropped below
            // 9.9.
            drop.activateGravity = true;
            EngineHost.Run(20, 0.02f);
            Assert.All(bodies, b => Assert.False(b.isKinematic));
            Assert.True(bodies[2].position.y < 9.9f);
            // activateNullPosition makes them kinematic again and puts ball one (index 2) back at
            // its start, (2, 10, 0).
            drop.activateNullPosition = true;
            EngineHost.Step(0.02f);
            Assert.All(bodies, b => Assert.True(b.isKinematic));
            Assert.Equal(new Vector3(2f, 10f, 0f), bodies[2].transform.localPosition);
            // Stage-two drags by slot: sheet one 3, sheet two 80, ball one 3, ball two 100, and 80
            // for both weights. The flag is cleared once they are applied.
            drop.activateStageTwoParameters = true;
            EngineHost.Step(0.02f);
            Assert.Equal(new[] { 3f, 80f, 3f, 100f, 80f, 80f }, System.Array.ConvertAll(bodies, b => b.drag));
            Assert.False(drop.activateStageTwoParameters);

            GameObject frame = Make("Frame");
            // The frame is turned 90° about z. Its local gravity (0, -9.81, 0) turned the same way
            // is (9.81, 0, 0), which is what Physics.gravity is expected to become.
            frame.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            frame.AddComponent<Demo_09_07Gravity>().LocalGravity = new Vector3(0f, -9.81f, 0f);
            Rigidbody box = Make("Box").AddComponent<Rigidbody>();
            box.gameObject.AddComponent<Demo_09_07Force>();
            GameObject sun = Make("Sun");
            GameObject earth = Make("Earth", sun.transform);
            earth.transform.localPosition = new Vector3(10f, 0f, 0f);
            earth.AddComponent<Demo_09_07_Earth_Rotater>();
            EngineHost.Run(50, 0.02f);
            AssertNear(new Vector3(9.81f, 0f, 0f), Physics.gravity);
            // After 50 frames (1 s) of that sideways gravity the box moves along +x at more than
            // 8, close to the 9.81 that 1 s would give, and hardly at all in y.
            Assert.True(box.velocity.x > 8f && Mathf.Abs(box.velocity.y) < 0.5f);
            // The Earth starts 10 units out along x. After 1 s it is expected to have turned 2°
            // about the Sun, checked to two places.
            Assert.Equal(2f, Vector3.Angle(new Vector3(10f, 0f, 0f), earth.transform.position), 2);

            // With gravity off and the velocity cleared, AddForce gives (0.5, 0.05, 0) after one
            // step and some spin, so the push is applied away from the body's centre.
            box.useGravity = false;
            box.velocity = Vector3.zero;
            box.SendMessage("AddForce");
            EngineHost.Step(0.02f);
            AssertNear(new Vector3(0.5f, 0.05f, 0f), box.velocity);
            Assert.True(box.angularVelocity.magnitude > 0f);

            // Loading the registered scene is expected to put gravity back to the value saved at
            // the start.
            Application.LoadLevel("Demo 09.07");
            Assert.Equal(defaultGravity, Physics.gravity);
        }

        // Demo 09.18 (chain reaction): a neutron seeks the nearest unclaimed atom; the atom it reaches explodes (clip,
        // burst, hidden mesh) and frees two neutrons that seek an atom each; a core splits into fragments and neutrons when
        // another body comes within its radius.
        [Fact]
        public void ChainReactionSplitsAtomAfterAtom()
        {
            EngineHost.Reset();
            GameObject world = Make("World");
            // sparks is stopped, so its count grows only through explicit bursts: 1000 per
            // exploded atom, which gives at least 3000 after three atoms.
            ParticleSystem sparks = Make("Sparks").AddComponent<ParticleSystem>();
            sparks.Stop();
            Demo_09_18_ParticleControll explosion = Make("Explosion").AddComponent<Demo_09_18_ParticleControll>();
            explosion.ParticleObject = new[] { sparks };

            // The neutron template sits under an inactive parent. Copies get a small kinematic
            // sphere and speed 5.
            GameObject prefabs = Make("Prefabs");
            prefabs.SetActive(false);
            GameObject neutronTemplate = Make("Neutron", prefabs.transform);
            neutronTemplate.AddComponent<SphereCollider>().radius = 0.05f;
            neutronTemplate.AddComponent<Rigidbody>().isKinematic = true;
            Demo_09_18_neutron neutronPrefab = neutronTemplate.AddComponent<Demo_09_18_neutron>();
            neutronPrefab.MovementSpeed = 5f;

            // Atom positions from i % 2 and i / 2: atom 0 at (0, 0), atom 1 at (1.5, 0), atom 2 at
            // (0, 1.5), each with a 0.2 trigger.
            Demo_09_18_athom[] atoms = new Demo_09_18_athom[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject atom = Make("Atom" + i, world.transform);
                atom.transform.localPosition = new Vector3(i % 2 * 1.5f, i / 2 * 1.5f, 0f);
                atom.AddComponent<SphereCollider>().radius = 0.2f;
                atom.GetComponent<SphereCollider>().isTrigger = true;
                atom.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
                atoms[i] = atom.AddComponent<Demo_09_18_athom>();
                atoms[i].Explosion = explosion;
                atoms[i].NeutronPrefab = neutronPrefab;
                atoms[i].HideMesh = Make("Mesh", atom.transform).AddComponent<MeshRenderer>();
            }
            // The first neutron starts at (-1, 0, 0): 1 from atom 0, about 1.8 from atom 2 and 2.5
            // from atom 1. With SearchScale 1.2 it is expected to claim only atom 0.
            GameObject first = Instantiate(neutronTemplate, world.transform);
            first.transform.localPosition = new Vector3(-1f, 0f, 0f);
            first.GetComponent<Demo_09_18_neutron>().SearchScale = 1.2f;

            EngineHost.Step(0.02f);
            Assert.True(atoms[0].Targeted);
            Assert.False(atoms[1].Targeted);
            // At speed 5, 15 frames of 0.02 s cover 1.5 units, more than the 1 unit to atom 0, so
            // the atom has exploded and the neutron is gone.
            EngineHost.Run(15, 0.02f);
            Assert.True(atoms[0].Exploded);
            Assert.True(first == null);
            Assert.True(atoms[0].GetComponent<Animation>().isPlaying);
            Assert.False(atoms[0].HideMesh.enabled);
            Assert.Equal(1000, sparks.particleCount);
            // Atom 0 frees two neutrons, and each claims a different atom, so atoms 1 and 2 are
            // both targeted with two live neutrons.
            EngineHost.Step(0.02f);
            Assert.True(atoms[1].Targeted);
            Assert.True(atoms[2].Targeted);
            Assert.Equal(2, world.GetComponentsInChildren<Demo_09_18_neutron>().Length);

            // Atoms 1 and 2 are 1.5 from atom 0, well within the 3 units that 0.6 s at speed 5
            // covers. A few frames later no neutron is left.
            EngineHost.Run(30, 0.02f);
            Assert.True(atoms[1].Exploded);
            Assert.True(atoms[2].Exploded);
            Assert.False(atoms[1].HideMesh.enabled);
            Assert.True(sparks.particleCount >= 3000);
            EngineHost.Run(3, 0.02f);
            Assert.Empty(world.GetComponentsInChildren<Demo_09_18_neutron>());
            // A neutron at (10, 0, 0) with the default SearchScale claims an atom made 1 unit away
            // within a single step, even one with no Explosion or prefab set.
            GameObject early = Instantiate(neutronTemplate, world.transform);
            early.transform.localPosition = new Vector3(10f, 0f, 0f);
            GameObject lastAtom = Make("LastAtom", world.transform);
            lastAtom.transform.localPosition = new Vector3(11f, 0f, 0f);
            lastAtom.AddComponent<SphereCollider>().radius = 0.2f;
            Demo_09_18_athom lastInRange = lastAtom.AddComponent<Demo_09_18_athom>();
            EngineHost.Step(0.02f);
            Assert.True(lastInRange.Targeted);

            // The core is a primitive sphere (radius 0.5) at x 100. While nothing is near it keeps
            // its standart material and makes no fragments.
            GameObject fragments = Make("Fragments");
            GameObject core = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            core.transform.position = new Vector3(100f, 0f, 0f);
            Demo_09_18_Core split = core.AddComponent<Demo_09_18_Core>();
            split.worldObject = fragments.transform;
            split.standart = new Material(Shader.Find("Standard"));
            split.Ur = new Material(Shader.Find("Standard"));
            split.neutron = new Material(Shader.Find("Standard"));
            EngineHost.Step(0.02f);
            Assert.Same(split.standart, core.GetComponent<Renderer>().sharedMaterial);
            Assert.Equal(0, fragments.transform.childCount);
            // A second sphere 0.4 away is inside the core's radius. Two steps later both are
            // destroyed, and four bodies named sss, sss, ggg, ggg, in that order, hang under
            // Fragments.
            GameObject bullet = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            bullet.transform.position = new Vector3(100.4f, 0f, 0f);
            EngineHost.Step(0.02f);
            EngineHost.Step(0.02f);
            Assert.True(core == null);
            Assert.True(bullet == null);
            Assert.Equal(new[] { "sss", "sss", "ggg", "ggg" }, System.Array.ConvertAll(fragments.GetComponentsInChildren<Rigidbody>(), r => r.name));
            // Fragment 0's scale is 0.5 × π / 2 ≈ 0.785, and it wears the Ur material.
            Assert.Equal(0.5f * Mathf.PI / 2f, fragments.transform.GetChild(0).localScale.x, 4);
            Assert.Same(split.Ur, fragments.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial);
        }

        static GameObject Instantiate(GameObject template, Transform parent)
        {
            // The template is active itself and only its parent is inactive, so the copy made at
            // the root is live at once; it is then reparented with worldPositionStays false.
            GameObject copy = Object.Instantiate(template);
            copy.transform.SetParent(parent, false);
            return copy;
        }

        // The project's 3D slider with its knob between two markers, as the D11 demos hold it.
        static Slider MakeSlider(string name)
        {
            // The knob starts at Min's place, and Max is 1 unit away along x. With maxf 1,
            // SetValue takes fractions of the track in the transformer test.
            Slider slider = Make(name).AddComponent<Slider>();
            slider.min = Make("Min", slider.transform).transform;
            slider.max = Make("Max", slider.transform).transform;
            slider.max.localPosition = new Vector3(1f, 0f, 0f);
            slider.slideObject = Make("Knob", slider.transform).transform;
            slider.maxf = 1f;
            return slider;
        }

        // Demo 11 transformer and its neighbours: the supply slider and the two turn selectors (SwitchWings) drive D1107_AMP,
        // which turns the needles, fills the display (D1107_UIElements) and lights the lamp by the turns ratio; a click on the
        // core toggles it (D1107SwitchMf); 11.03's lamps follow their slider, the slow one half a second late; 11.06 steps
        // through the current's pictures and pulses its material, and puts the tint back when it goes.
        [Fact]
        public void TransformerFollowsSupplyAndTurns()
        {
            EngineHost.Reset();
            Slider supplySlider = MakeSlider("SupplySlider");
            Slider primarySlider = MakeSlider("PrimarySlider");
            Slider secondarySlider = MakeSlider("SecondarySlider");
            Slider lampSlider = MakeSlider("LampSlider");

            D1107_UIElements ui = Make("UI").AddComponent<D1107_UIElements>();
            ui.N1 = Make("N1").AddComponent<UnityEngine.UI.Text>();
            ui.N2 = Make("N2").AddComponent<UnityEngine.UI.Text>();
            ui.U1 = Make("U1").AddComponent<UnityEngine.UI.Text>();
            ui.U2 = Make("U2").AddComponent<UnityEngine.UI.Text>();
            Transform needle1 = Make("Needle1").transform;
            Transform needle2 = Make("Needle2").transform;
            // Each selector has four coil objects, and its slider value picks the one shown: 0
            // shows coil 0, 1 shows coil 3 and 1/3 shows coil 1. The turns shown are the coil
            // index plus one, so coil 3 gives N1 = 4 and coil 1 gives N2 = 2.
            SwitchWings[] wings = new SwitchWings[2];
            Slider[] wingSliders = { primarySlider, secondarySlider };
            for (int w = 0; w < 2; w++)
            {
                wings[w] = Make("Wings" + w).AddComponent<SwitchWings>();
                wings[w].ControlSlider = wingSliders[w];
                wings[w].TurnsGameObjects = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    wings[w].TurnsGameObjects[i] = Make("Coil" + w + i);
                }
                wings[w].AffecTransforms = new[] { needle2 };
            }
            // max 6 with slider 0.5 gives a supply of 3, shown as "00.00". needle2 is also on both
            // selectors, so both sides move it.
            D1107_PowerSupply supply = Make("Supply").AddComponent<D1107_PowerSupply>();
            supply.ControlSlider = supplySlider;
            supply.max = 6f;
            supply.Display = Make("Display").AddComponent<UnityEngine.UI.Text>();
            supply.ObjToControll = new[] { needle2, needle1 };
            D1107_AMP amp = Make("Amp").AddComponent<D1107_AMP>();
            amp.s1 = wings[0];
            amp.s2 = wings[1];
            amp.PowerSupply = supply;
            // The lamp's tint starts at (1, 0.5, 0, 0.1). Only its alpha is expected to change
            // with the turns ratio; the colour stays.
            amp.lamp = new Material(Shader.Find("Particles/Additive"));
            amp.lamp.SetColor("_TintColor", new Color(1f, 0.5f, 0f, 0.1f));
            GameObject core = Make("Core");
            core.AddComponent<BoxCollider>();
            core.AddComponent<D1107SwitchMf>().go = Make("Field").transform;

            D1103LampsScripts lamps = Make("Lamps").AddComponent<D1103LampsScripts>();
            lamps.Slider = lampSlider;
            lamps.SlowMtl = new Material(Shader.Find("Particles/Additive"));
            lamps.SlowMtl.SetColor("_TintColor", new Color(1f, 1f, 0f, 0f));
            lamps.FastMtl = new Material(Shader.Find("Particles/Additive"));

            GameObject currentGo = Make("Current");
            D1106SwitchMCurrent current = currentGo.AddComponent<D1106SwitchMCurrent>();
            current.objcts = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                current.objcts[i] = Make("Phase" + i).transform;
            }
            current.mtl = new Material(Shader.Find("Particles/Additive"));
            current.mtl.SetColor("_TintColor", new Color(0f, 0f, 1f, 0.7f));

            EngineHost.Step(0.05f);
            Assert.True(wings[0].TurnsGameObjects[0].activeSelf);
            Assert.False(wings[0].TurnsGameObjects[1].activeSelf);
            Assert.True(current.objcts[1].gameObject.activeSelf);
            Assert.False(current.objcts[0].gameObject.activeSelf);

            // SetValue updates the supply during the call: 0.5 × 6 = 3.
            supplySlider.SetValue(0.5f);
            Assert.Equal(3f, supply.current);
            Assert.Equal(3f.ToString("00.00"), supply.Display.text);
            primarySlider.SetValue(1f);
            secondarySlider.SetValue(1f / 3f);
            Assert.True(wings[0].TurnsGameObjects[3].activeSelf);
            Assert.False(wings[0].TurnsGameObjects[0].activeSelf);
            Assert.True(wings[1].TurnsGameObjects[1].activeSelf);
            Assert.Equal("4", ui.N1.text);
            Assert.Equal("2", ui.N2.text);
            // U1 is the supply, 3; U2 is U1 × N2 / N1 = 3 × 2 / 4 = 1.5.
            Assert.Equal(3f.ToString("0.00 В"), ui.U1.text);
            Assert.Equal(1.5f.ToString("0.00 В"), ui.U2.text);
            Assert.Equal(0.125f, amp.lamp.GetColor("_TintColor").a, 4);
            Assert.Equal(new Color(1f, 0.5f, 0f, 0.125f), amp.lamp.GetColor("_TintColor"));
            // Every needle assert fits angle = 90 + 105 × reading / 6: U2 1.5 gives 116.25°, U2 3
            // gives 142.5°, U1 6 gives 195°, and U1 3 gives 142.5°.
            Assert.Equal(90f + 105f / 4f, needle2.localEulerAngles.y, 2);

            supplySlider.SetValue(1f);
            Assert.Equal(90f + 105f / 2f, needle2.localEulerAngles.y, 2);
            Assert.Equal(195f, needle1.localEulerAngles.y, 2);
            // With s2 cleared, the amp is still expected to turn needle1 from the supply alone, to
            // 90 + 105 × 3 / 6.
            amp.s2 = null;
            supplySlider.SetValue(0.5f);
            Assert.Equal(90f + 105f / 2f, needle1.localEulerAngles.y, 2);

            // A click on the core's collider hides the field object.
            EngineHost.Click(core);
            Assert.False(core.GetComponent<D1107SwitchMf>().go.gameObject.activeSelf);

            // The fast lamp follows the slider at once, reaching alpha 0.8 after one step. The
            // slow one is still 0 then, and by 0.5 s later it is at 0.8 with its rgb unchanged.
            lampSlider.SetValue(0.8f);
            EngineHost.Step(0.05f);
            Assert.Equal(0.8f, lamps.FastMtl.GetColor("_TintColor").a, 4);
            Assert.Equal(0f, lamps.SlowMtl.GetColor("_TintColor").a);
            EngineHost.Run(10, 0.05f);
            Assert.Equal(new Color(1f, 1f, 0f, 0.8f), lamps.SlowMtl.GetColor("_TintColor"));

            // By 0.8 s in, the current display has moved from picture 1 to picture 2, and the
            // pulse has moved the alpha off 0.7.
            EngineHost.Run(5, 0.05f);
            Assert.True(current.objcts[2].gameObject.activeSelf);
            Assert.False(current.objcts[1].gameObject.activeSelf);
            Assert.NotEqual(0.7f, current.mtl.GetColor("_TintColor").a);
            // Object.Destroy takes effect at the end of the frame, so a step runs before the
            // restored tint is checked.
            Object.Destroy(currentGo);
            EngineHost.Step(0.05f);
            Assert.Equal(new Color(0f, 0f, 1f, 0.7f), current.mtl.GetColor("_TintColor"));
        }

        // The gimlet rule (09.xx): the screw turns about the rig's axis at 25 degrees a second, a click on it shows or hides
        // the field and the cylinder, and ClickOnEnter reverses the current: arrows and field turn round, the screw spins back.
        [Fact]
        public void GimletTurnsAndReversesWithTheCurrent()
        {
            EngineHost.Reset();
            GameObject camera = Make("Main Camera");
            camera.AddComponent<Camera>().tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            BuravchikRuleController rule = Make("Rule").AddComponent<BuravchikRuleController>();
            // The screw carries a ClickOnObject and a box, and sits in front of the camera, so
            // MouseClick can hit it.
            rule.newBuravchik = Make("Buravchik");
            rule.newBuravchik.transform.position = new Vector3(0f, 1f, 0f);
            rule.newBuravchik.AddComponent<ClickOnObject>();
            rule.newBuravchik.AddComponent<BoxCollider>();
            rule.magneticField = Make("Field");
            rule.magneticField.SetActive(false);
            rule.cilinder = Make("Cylinder");
            rule.cilinder.SetActive(false);
            rule.arrow = Make("Arrow");
            rule.arrow2 = Make("Arrow2");

            // 50 frames of 0.02 s is 1 s at 25° a second, which gives 25° about z.
            EngineHost.Run(50, 0.02f);
            Assert.Equal(25f, rule.newBuravchik.transform.eulerAngles.z, 2);
            MouseClick(rule.newBuravchik);
            Assert.True(rule.magneticField.activeSelf);
            Assert.True(rule.cilinder.activeSelf);

            // ClickOnEnter flips state to 1, turns arrow to Euler (90, 90, 0) and the field by
            // 180° about z, all during the call.
            rule.ClickOnEnter();
            Assert.Equal(1, rule.state);
            Assert.Equal(Quaternion.Euler(90f, 90f, 0f), rule.arrow.transform.localRotation);
            Assert.Equal(180f, rule.magneticField.transform.localEulerAngles.z, 3);
            float angle = rule.newBuravchik.transform.eulerAngles.z;
            // Reversed, the screw loses 25° over the next second instead of gaining it.
            EngineHost.Run(50, 0.02f);
            Assert.Equal(angle - 25f, rule.newBuravchik.transform.eulerAngles.z, 2);
            MouseClick(rule.newBuravchik);
            Assert.False(rule.magneticField.activeSelf);
            // A second ClickOnEnter sets state back to 0 and turns arrow2 to Euler (270, 0, 0).
            rule.ClickOnEnter();
            Assert.Equal(0, rule.state);
            Assert.Equal(Quaternion.Euler(270f, 0f, 0f), rule.arrow2.transform.localRotation);
        }

        // Demo 07.17 (stages of a model shown one at a time by FSM flags): each flag puts its stage at the origin, scales it
        // and plays its clip (stage three loops), one flag stops them all and another folds every stage away.
        [Fact]
        public void FlagStagesShowScaleAndPlay()
        {
            EngineHost.Reset();
            D0717Logic logic = Make("logic").AddComponent<D0717Logic>();
            // Seven stages parked at x 50 and inactive. The seventh is stage five's scale object,
            // which is moved instead of stage five itself.
            GameObject[] stages = new GameObject[7];
            for (int i = 0; i < 7; i++)
            {
                stages[i] = Make("Stage" + (i + 1));
                stages[i].AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
                stages[i].transform.localPosition = new Vector3(50f, 0f, 0f);
                stages[i].SetActive(false);
            }
            logic.PrefabStage1 = stages[0];
            logic.PrefabStage2 = stages[1];
            logic.PrefabStage3 = stages[2];
            logic.PrefabStage4 = stages[3];
            logic.PrefabStage5 = stages[4];
            logic.PrefabStage6 = stages[5];
            logic.PrefabStage5ScaleObject = stages[6];

            // Two flags are handled in one step. Stage two is shown at the origin with scale 0.7
            // and plays once; stage three loops. Both flags are cleared afterwards, so each runs
            // once.
            logic.ActivateSetStageTwo = true;
            logic.ActivateSetStageThree = true;
            EngineHost.Step();
            Assert.True(stages[1].activeSelf);
            Assert.Equal(Vector3.zero, stages[1].transform.localPosition);
            Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), stages[1].transform.localScale);
            Assert.True(stages[1].GetComponent<Animation>().isPlaying);
            Assert.Equal(WrapMode.Loop, stages[2].GetComponent<Animation>().wrapMode);
            Assert.False(logic.ActivateSetStageTwo || logic.ActivateSetStageThree);
            // After 120 frames stage two's clip has ended while the looping stage three still
            // plays.
            EngineHost.Run(120);
            Assert.True(stages[2].GetComponent<Animation>().isPlaying);
            Assert.False(stages[1].GetComponent<Animation>().isPlaying);

            // Stage five is activated but stays at x 50; its scale object is the one moved to the
            // origin and scaled 2.
            logic.ActivateSetStageFive = true;
            EngineHost.Step();
            Assert.True(stages[4].activeSelf);
            Assert.Equal(new Vector3(50f, 0f, 0f), stages[4].transform.localPosition);
            Assert.Equal(Vector3.zero, stages[6].transform.localPosition);
            Assert.Equal(new Vector3(2f, 2f, 2f), stages[6].transform.localScale);

            // One step handles both flags: stage three stops and goes back to WrapMode.Default,
            // and stages one to six are deactivated.
            logic.ActivateStopStartAnimation = true;
            logic.ActivateCollapseAllObject = true;
            EngineHost.Step();
            Assert.False(stages[2].GetComponent<Animation>().isPlaying);
            Assert.Equal(WrapMode.Default, stages[2].GetComponent<Animation>().wrapMode);
            Assert.All(new[] { 0, 1, 2, 3, 4, 5 }, i => Assert.False(stages[i].activeSelf));
        }

        // Demos that show their state in materials and texts: 09.17 (radiation through a screen) names the screen from the
        // string table and swaps the light's texture per stage, wrapping past the last; the convection water is coloured by
        // its distance from the heater; 08.07 puts ice, then fire, on its tagged objects; 08.24's ammeter counts up to its top
        // reading; 09.07's environment swaps the room's materials and back.
        [Fact]
        public void MaterialDemosShowTheirState()
        {
            EngineHost.Reset();
            Demo_09_17_logic rays = Make("Demo0917").AddComponent<Demo_09_17_logic>();
            rays.inDemoTexture = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
            // The screen names are looked up from the string table by these keys. The asserts
            // expect the no-screen text first, then the names for stage 1 and stage 2, then a wrap
            // back to stage 1.
            rays.materialInBoxID = new[] { "D0917_MATERIAL_0", "D0917_MATERIAL_1", "D0917_MATERIAL_2" };
            rays.output = Make("Output").AddComponent<TextMesh>();
            rays.lighting = new Material(Shader.Find("Standard"));
            rays.deskLight = new Material(Shader.Find("Standard"));
            rays.lightMaterial = new Material(Shader.Find("Particles/Additive"));
            rays.lightInMtl = new Material(Shader.Find("Particles/Additive"));

            GameObject heater = Make("Heater");
            Demo_convection convection = heater.AddComponent<Demo_convection>();
            convection.waterObjects = Make("Water");
            GameObject drop = Make("Drop", convection.waterObjects.transform);
            drop.AddComponent<MeshRenderer>();
            // A drop at x = 0.25π gets red cos(0.5π) ≈ 0, blue 1 and green 0.2. At the origin it
            // is red 1 and blue 0, so red = cos(2d) and blue = sin(2d) fit both checks.
            drop.transform.position = new Vector3(0.25f * Mathf.PI, 0f, 0f);

            Demo_08_07_logic states = Make("Demo0807").AddComponent<Demo_08_07_logic>();
            // The cube can be reached only through its tag, since no field points at it.
            states.iceTag = "object";
            GameObject cube = Make("Cube");
            cube.tag = "object";
            cube.AddComponent<MeshRenderer>();
            states.IceMtl = new Material(Shader.Find("Standard"));
            states.FireMtl = new Material(Shader.Find("Standard"));
            states.ice_partic = new[] { Make("Snow").AddComponent<ParticleSystem>() };
            states.fire_partic = new[] { Make("Flame").AddComponent<ParticleSystem>() };

            // The ammeter is expected to count up towards its MaxValue of 0.5 after Call.
            D0824_Amp amp = Make("Ammeter").AddComponent<D0824_Amp>();
            amp.NumMesh = Make("Digits").AddComponent<TextMesh>();
            amp.MaxValue = 0.5f;

            MeshRenderer wall = Make("Wall").AddComponent<MeshRenderer>();
            Material paint = new Material(Shader.Find("Standard"));
            wall.material = paint;
            // The room switcher's one renderer is the wall. env.Switch and SwitchBack act on it
            // without a direct reference.
            RoomMtlSwitcher room = Make("Room").AddComponent<RoomMtlSwitcher>();
            room.Obj = new[] { wall };
            Demo_09_07_Env env = Make("Env").AddComponent<Demo_09_07_Env>();

            EngineHost.Step(0.05f);
            Assert.Equal("Без преграды", rays.output.text);
            Assert.Same(rays.inDemoTexture[0], rays.lighting.GetTexture("_MainTex"));
            Assert.Equal(Color.black, rays.lightMaterial.GetColor("_TintColor"));
            // StartScene selects stage 1: the screen name, white tints on both light materials,
            // and texture 1 on the desk light.
            rays.StartScene();
            Assert.Equal("Лист бумаги", rays.output.text);
            Assert.Equal(Color.white, rays.lightMaterial.GetColor("_TintColor"));
            Assert.Equal(Color.white, rays.lightInMtl.GetColor("_TintColor"));
            Assert.Same(rays.inDemoTexture[1], rays.deskLight.GetTexture("_MainTex"));
            rays.NextStage();
            Assert.Equal("Алюминиевая пластина", rays.output.text);
            // Two NextStage calls go stage 1 → 2 → back to 1, and stage 1's texture is also put on
            // the lighting material.
            rays.NextStage();
            Assert.Equal("Лист бумаги", rays.output.text);
            Assert.Same(rays.inDemoTexture[1], rays.lighting.GetTexture("_MainTex"));

            Color water = drop.GetComponent<Renderer>().material.color;
            Assert.Equal(Mathf.Cos(0.5f * Mathf.PI), water.r, 4);
            Assert.Equal(1f, water.b, 4);
            Assert.Equal(0.2f, water.g, 4);
            drop.transform.position = Vector3.zero;
            EngineHost.Step(0.05f);
            Assert.Equal(new Color(1f, 0.2f, 0f), drop.GetComponent<Renderer>().material.color);

            // The tagged cube's renderer starts hidden and the ice particles off until EnableIce.
            Assert.False(cube.GetComponent<Renderer>().enabled);
            Assert.False(states.ice_partic[0].enableEmission);
            states.SendMessage("EnableIce");
            Assert.Same(states.IceMtl, cube.GetComponent<Renderer>().sharedMaterial);
            Assert.True(cube.GetComponent<Renderer>().enabled);
            Assert.True(states.ice_partic[0].enableEmission);
            // EnableFire swaps the material, stops the ice emission and starts the fire's.
            states.SendMessage("EnableFire");
            Assert.Same(states.FireMtl, cube.GetComponent<Renderer>().sharedMaterial);
            Assert.True(cube.GetComponent<Renderer>().enabled);
            Assert.False(states.ice_partic[0].enableEmission);
            Assert.True(states.fire_partic[0].enableEmission);

            // The text is formatted with ToString("0.0") and read back with float.Parse, both
            // under the current culture, so the decimal mark matches.
            Assert.Equal(0f.ToString("0.0"), amp.NumMesh.text);
            amp.SendMessage("Call");
            Assert.NotEqual(0f.ToString("0.0"), amp.NumMesh.text);
            // 40 steps of 0.05 s is 2 s. The reading is expected to settle between 0.5 and 0.7.
            EngineHost.Run(40, 0.05f);
            float reading = float.Parse(amp.NumMesh.text);
            Assert.InRange(reading, 0.5f, 0.7f);

            // The wall's own material is kept so SwitchBack can be checked to restore that exact
            // instance.
            Material own = wall.sharedMaterial;
            Material dark = new Material(Shader.Find("Standard"));
            env.Switch(dark);
            Assert.Same(dark, wall.sharedMaterial);
            env.SwitchBack();
            Assert.Same(own, wall.sharedMaterial);
        }

        // The timed trail (07.xx motion demos): lines laid hidden along the path appear as the body passes them, in the
        // colour of the current second, and StartScene sets the scene's clip going at dt.
        [Fact]
        public void TrailAppearsBehindTheMovingBody()
        {
            EngineHost.Reset();
            GameObject prefabs = Make("Prefabs");
            prefabs.SetActive(false);
            GameObject line = Make("Line", prefabs.transform);
            line.AddComponent<LineRenderer>();
            GameObject body = Make("Body");
            body.transform.position = new Vector3(1f, 0f, 0f);
            body.AddComponent<MeshRenderer>();
            D07xx_SpawnByTime trail = body.AddComponent<D07xx_SpawnByTime>();
            trail.spawnObj = line;
            trail.spObj = new System.Collections.Generic.List<GameObject>();
            trail.paren = Make("Path");
            trail.paren.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            trail.sceneObj = Make("Scene");
            trail.sceneObj.AddComponent<Animation>().AddClip(new AnimationClip(), "Take 001");
            // Colours are taken one per second of the run: red for the first second, then green.
            trail.sColor = new[] { Color.red, Color.green, Color.blue };
            trail.timer = Make("Timer").AddComponent<TextMesh>();
            trail.timer.gameObject.AddComponent<MeshRenderer>();
            // The path runs from (1, 0, 0) to the origin, 1 unit, and with step 0.1 that lays 10
            // lines, all hidden on the first step. The path clip is held at speed 0.
            trail.step = 0.1f;
            trail.StartPosition = Make("From").transform;
            trail.StartPosition.position = new Vector3(1f, 0f, 0f);
            trail.EndPostion = Make("To").transform;

            EngineHost.Step(0.02f);
            Assert.Equal(10, trail.spObj.Count);
            Assert.All(trail.spObj, o => Assert.False(o.activeSelf));
            Assert.Equal(0f, trail.paren.GetComponent<Animation>()["Take 001"].speed);

            // StartScene sets the scene clip's speed to 1.5 during the call.
            trail.StartScene();
            Assert.Equal(1.5f, trail.sceneObj.GetComponent<Animation>()["Take 001"].speed);
            // Moving the body to x 0.55 turns on five lines, the last of them index 5, in red
            // since this is still the first second.
            body.transform.position = new Vector3(0.55f, 0f, 0f);
            EngineHost.Step(0.02f);
            Assert.Equal(5, trail.spObj.FindAll(o => o.activeSelf).Count);
            Assert.True(trail.spObj[5].activeSelf && !trail.spObj[6].activeSelf);
            Assert.Equal(Color.red, trail.spObj[5].GetComponent<LineRenderer>().startColor);
            EngineHost.Run(55, 0.02f);
            Assert.Equal(Color.green, body.GetComponent<Renderer>().material.color);
            body.transform.position = new Vector3(0.25f, 0f, 0f);
            EngineHost.Step(0.02f);
            Assert.Equal(Color.green, trail.spObj[7].GetComponent<LineRenderer>().startColor);
            Assert.False(trail.spObj[9].activeSelf);
        }
    }

    // Job 45: a lab's measuring FSM built from the helper actions: ClickOnObjectPMController waits for a button, the
    // readings go into a CustomArray (ArrayBuilderString) and come out through ArrayIteratorString, ConvertStringToFloat,
    // AverageValue, FloatRound and MultiplyIntToFloat work them out, and CallEventOnClick starts it over.
    public class PlayMakerHelperActionsTests
    {
        /// <summary>
        /// The whole measuring run, from a click to the average, happens inside one click because
        /// every state finishes into the next. Later the same FSM is reused for a restart, a skip
        /// and extra conversions.
        /// </summary>
        [Fact]
        public void MeasuringFsmCollectsReadingsAndAveragesThem()
        {
            EngineHost.Reset();
            GameObject measure = new GameObject("MeasureButton");
            measure.AddComponent<ClickOnObject>();
            GameObject skip = new GameObject("SkipButton");
            skip.AddComponent<ClickOnObject>();
            var owner = new GameObject("logic").AddComponent<PlayMakerFSM>();
            var fsm = owner.Fsm;
            var clicked = fsm.Variables.GetFsmGameObject("clicked");
            var list = fsm.Variables.GetFsmObject("readings");
            var text = fsm.Variables.GetFsmString("text");
            var v1 = fsm.Variables.GetFsmFloat("v1");
            var v2 = fsm.Variables.GetFsmFloat("v2");
            var v3 = fsm.Variables.GetFsmFloat("v3");
            var average = fsm.Variables.GetFsmFloat("average");
            var rounded = fsm.Variables.GetFsmFloat("rounded");
            var total = fsm.Variables.GetFsmFloat("total");

            // Wait listens for a click on either listed object and raises the event at the same
            // index, MEASURE for measure and SKIP for skip, storing the clicked object.
            fsm.AddState("Wait", new ClickOnObjectPMController
            {
                action = ClickOnObjectPMController.Action.List,
                listTarget = new FsmGameObject[] { measure, skip },
                listEvent = new[] { new FsmEvent("MEASURE"), new FsmEvent("SKIP") },
                storeClickedObject = clicked
            });
            fsm.AddState("Skipped");
            // Fill clears the list, adds 12, 15, 99, 20, removes index 2 (the 99) and resets the
            // iterator, which leaves 12, 15, 20.
            fsm.AddState("Fill",
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.Clear },
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.AddArray, Items = new FsmString[] { "12", "15", "99", "20" } },
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.RemoveAt, RemoveIndex = 2 },
                new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.Reset });
            // Check raises MORE while items remain and END once they are used up. After three
            // reads END goes to Average; MORE goes to TooMany, so a fourth item would end the run
            // there.
            fsm.AddState("Check", new ArrayIteratorString
            {
                TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.IsComplete,
                OnNext = new FsmEvent("MORE"), OnEnd = new FsmEvent("END")
            });
            // Read0 to Read2 each take the current string, convert it into their own slot and
            // advance. They chain by FINISHED, and Read2 goes back to Check.
            var slots = new[] { v1, v2, v3 };
            for (int i = 0; i < 3; i++)
            {
                fsm.AddState("Read" + i,
                    new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.GetCurrent, Storage = text },
                    new ConvertStringToFloat { stringValue = text, floatValue = slots[i] },
                    new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.Next });
                fsm.AddTransition("Read" + i, "FINISHED", i < 2 ? "Read" + (i + 1) : "Check");
            }
            // (12 + 15 + 20) / 3 = 47 / 3 ≈ 15.6667. Rounding to two places gives 15.67, and 3 ×
            // 15.6667 = 47.
            fsm.AddState("Average",
                new AverageValue { value1 = v1, value2 = v2, value3 = v3, result = average },
                new FloatRound { floatVariable = average, storeFloatResult = rounded, storeStringResult = fsm.Variables.GetFsmString("shown") },
                new MultiplyIntToFloat { firstMultiplier = 3, secondMultiplier = average, result = total });
            fsm.AddState("TooMany");
            fsm.AddState("Done");
            fsm.AddTransition("Wait", "MEASURE", "Fill");
            fsm.AddTransition("Wait", "SKIP", "Skipped");
            fsm.AddTransition("Fill", "FINISHED", "Read0");
            fsm.AddTransition("Check", "MORE", "TooMany");
            fsm.AddTransition("Check", "END", "Average");
            fsm.AddTransition("Average", "FINISHED", "Done");
            fsm.AddTransition("Done", "AGAIN", "Wait");
            // The again button is put under a UIRoot so the NGUI click path reaches
            // CallEventOnClick, which sends AGAIN to the FSM.
            GameObject again = new GameObject("AgainButton");
            again.transform.parent = new GameObject("UI Root").AddComponent<UIRoot>().transform;
            CallEventOnClick callEvent = again.AddComponent<CallEventOnClick>();
            callEvent.fsm = owner;
            callEvent.evnt = new FsmEvent("AGAIN");

            // After one step the FSM waits in Wait, since no click has happened yet.
            EngineHost.Step();
            Assert.Equal("Wait", owner.ActiveStateName);
            EngineHost.Click(measure);
            Assert.Same(measure, clicked.Value);
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.Equal(new[] { 12f, 15f, 20f }, new[] { v1.Value, v2.Value, v3.Value });
            Assert.Equal(47f / 3f, average.Value, 5);
            Assert.Equal(15.67f, rounded.Value);
            Assert.Equal(47f, total.Value, 4);

            // A later click on the answered button does nothing (and throws nothing).
            Assert.DoesNotContain("Exception", GuiPrefabTests.Logged(() => EngineHost.Click(measure)));
            // The answered click leaves the FSM in Done. Only AGAIN goes back to Wait, which is
            // what the next click triggers.
            Assert.Equal("Done", owner.ActiveStateName);
            EngineHost.Click(again);
            Assert.Equal("Wait", owner.ActiveStateName);
            EngineHost.Click(skip);
            Assert.Same(skip, clicked.Value);
            Assert.Equal("Skipped", owner.ActiveStateName);

            // A reading with a decimal comma, and an empty one, which moves the FSM on as 0.
            fsm.AddState("Convert", new ConvertStringToFloat { stringValue = text, floatValue = v1 });
            // Convert is added to the live FSM and wired from Skipped; it finishes straight back
            // to Skipped.
            fsm.AddTransition("Skipped", "CONVERT", "Convert");
            fsm.AddTransition("Convert", "FINISHED", "Skipped");
            // A comma as the decimal mark is accepted: "12,5" becomes 12.5.
            text.Value = "12,5";
            fsm.Event("CONVERT");
            Assert.Equal(12.5f, v1.Value);
            // An empty string gives 0 and still finishes, so the FSM is back in Skipped.
            text.Value = "";
            fsm.Event("CONVERT");
            Assert.Equal("Skipped", owner.ActiveStateName);
            Assert.Equal(0f, v1.Value);
        }
    }

    // Job 46: the switchers as demo 09.09 joins them: a click on an ActivateNext arrow moves the ExecutableObjectSwitcher
    // to the jet van, whose Execute starts its boiling and steam ramp (particles) until it sinks; the FSM's
    // ObjectSwitcherActions and GetCurrentGameObjectFromSwitch switch back and read the active object.
    public class GenericBehavioursTests
    {
        /// <summary>
        /// The switcher, its arrow and the FSM actions act on the same three children, so the
        /// active object is checked after each of them.
        /// </summary>
        [Fact]
        public void SwitcherExecutesTheJetVanAndSwitchesBack()
        {
            EngineHost.Reset();
            // Three children in order: A_Idle, B_JetVan, C_Extinguisher. Right after the switcher
            // is added, only the first is active, even before any step.
            GameObject root = new GameObject("Experiments");
            GameObject idle = new GameObject("A_Idle");
            idle.transform.SetParent(root.transform, false);
            GameObject van = new GameObject("B_JetVan");
            van.transform.SetParent(root.transform, false);
            Demo_09_09_Jet_Van jetVan = van.AddComponent<Demo_09_09_Jet_Van>();
            jetVan.boiling = new GameObject("Boiling").AddComponent<ParticleSystem>();
            jetVan.steam = new GameObject("Steam").AddComponent<ParticleSystem>();
            jetVan.fire = new GameObject("Fire").AddComponent<ParticleSystem>();
            GameObject extinguisher = new GameObject("C_Extinguisher");
            extinguisher.transform.SetParent(root.transform, false);
            new GameObject("Nozzle").transform.SetParent(extinguisher.transform, false);
            extinguisher.AddComponent<Demo_09_09_Extinguisher>().fameParticle = new GameObject("Jet");
            extinguisher.GetComponent<Demo_09_09_Extinguisher>().fameParticle.SetActive(false);
            ExecutableObjectSwitcher switcher = root.AddComponent<ExecutableObjectSwitcher>();
            GameObject arrow = new GameObject("NextArrow");
            arrow.AddComponent<ActivateNext>().sobj = switcher;
            Assert.True(idle.activeSelf);
            Assert.False(van.activeSelf);

            // The arrow's click moves to B_JetVan and calls its Execute, so boiling starts at rate
            // 1 during the click.
            EngineHost.Click(arrow);
            Assert.False(idle.activeSelf);
            Assert.True(van.activeSelf);
            Assert.Equal(1f, jetVan.boiling.emissionRate);
            // Boiling grows by 2% a frame, so 100 frames give 1.02^100 ≈ 7.24. Steam is still 0
            // and the van has not sunk.
            EngineHost.Run(100, 0.02f);
            Assert.Equal(Mathf.Pow(1.02f, 100), jetVan.boiling.emissionRate, 1);
            Assert.Equal(0f, jetVan.steam.emissionRate);
            Assert.Equal(0f, van.transform.position.y);

            // 1.02^n passes 100 near frame 233, after which boiling is held at 100–102. Steam has
            // reached the same range by frame 500, and the van has sunk below y -1.
            EngineHost.Run(400, 0.02f);
            Assert.InRange(jetVan.boiling.emissionRate, 100f, 102f);
            Assert.InRange(jetVan.steam.emissionRate, 100f, 102f);
            // Steam's start lifetime is tied to its rate: rate / 10, so about 10 s at rate 100.
            Assert.Equal(jetVan.steam.emissionRate / 10f, jetVan.steam.startLifetime);
            Assert.True(van.transform.position.y < -1f);

            // Back switches to the previous object and reads the switcher's current object in the
            // same state, so current is A_Idle.
            var owner = new GameObject("logic").AddComponent<PlayMakerFSM>();
            var current = owner.Fsm.Variables.GetFsmGameObject("current");
            owner.Fsm.AddState("Back",
                new ObjectSwitcherActions { objectSwitcherGO = root, option = ObjectSwitcherActions.Option.SwitchToPrevious },
                new GetCurrentGameObjectFromSwitch { oSwitcher = switcher, storeResult = current });
            owner.Fsm.AddState("Shown");
            owner.Fsm.AddTransition("Back", "FINISHED", "Shown");
            EngineHost.Step();
            Assert.Equal("Shown", owner.ActiveStateName);
            Assert.Same(idle, current.Value);
            Assert.True(idle.activeSelf);
            Assert.False(van.activeSelf);

            // Two steps on, the extinguisher starts its jet.
            EngineHost.Click(arrow);
            // From A_Idle, two clicks reach C_Extinguisher, and its jet is expected to be active
            // when it is shown.
            EngineHost.Click(arrow);
            Assert.True(extinguisher.activeSelf);
            Assert.True(extinguisher.GetComponent<Demo_09_09_Extinguisher>().fameParticle.activeSelf);
        }
    }

    // Job 45, the GameObject and int arrays: a weighing FSM lists the bodies (ArrayBuilderGO) and their divisors
    // (ArrayBuilderInt), walks both (ArrayIteratorGO/Int), reads each body's mass and writes it back divided by half its
    // divisor through GetValueFromComponent, with CheckVariables' DivIntToInt_Float and DivFloatToFloat doing the sums.
    public class PlayMakerArrayAndValueActionsTests
    {
        /// <summary>
        /// Each pass through Weigh pairs a body with a divisor by position, then writes mass /
        /// (divisor / 2) back to the body. bodies[0] is removed from the list, so its mass is left
        /// alone.
        /// </summary>
        [Fact]
        public void FsmWalksTheBodyListAndRewritesEachMass()
        {
            EngineHost.Reset();
            var bodies = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                bodies[i] = new GameObject("Body" + i);
                Rigidbody body = bodies[i].AddComponent<Rigidbody>();
                body.isKinematic = true;
                // Masses 1 << (2i) are 1, 4, 16 and 64.
                body.mass = 1 << (2 * i);
            }
            var owner = new GameObject("logic").AddComponent<PlayMakerFSM>();
            var fsm = owner.Fsm;
            var goList = fsm.Variables.GetFsmObject("bodies");
            var intList = fsm.Variables.GetFsmObject("divisors");
            var current = fsm.Variables.GetFsmGameObject("current");
            var divisor = fsm.Variables.GetFsmInt("divisor");
            var half = fsm.Variables.GetFsmFloat("half");
            var mass = fsm.Variables.GetFsmFloat("mass");
            var newMass = fsm.Variables.GetFsmFloat("newMass");
            // Body list: add bodies 0, 1, 2, remove index 0, add body 3, which leaves 1, 2, 3.
            // Divisor list: 2, 4, 8, 16 with index 1 removed, which leaves 2, 8, 16.
            fsm.AddState("Build",
                new ArrayBuilderGO { TargetArray = goList, CurrentAction = ArrayBuilderGO.ActionsType.AddArray, Items = new FsmGameObject[] { bodies[0], bodies[1], bodies[2] } },
                new ArrayBuilderGO { TargetArray = goList, CurrentAction = ArrayBuilderGO.ActionsType.RemoveArrayAt, RemoveIndexes = new FsmInt[] { 0 } },
                new ArrayBuilderGO { TargetArray = goList, CurrentAction = ArrayBuilderGO.ActionsType.Add, Item = bodies[3] },
                new ArrayBuilderInt { TargetArray = intList, CurrentAction = ArrayBuilderInt.ActionsType.AddArray, Items = new FsmInt[] { 2, 4, 8, 16 } },
                new ArrayBuilderInt { TargetArray = intList, CurrentAction = ArrayBuilderInt.ActionsType.RemoveAt, RemoveIndex = 1 },
                new ArrayIteratorGO { TargetArray = goList, CurrentAction = ArrayIteratorGO.ActionsType.Reset },
                new ArrayIteratorInt { TargetArray = intList, CurrentAction = ArrayIteratorInt.ActionsType.Reset });
            fsm.AddState("Check", new ArrayIteratorGO
            {
                TargetArray = goList, CurrentAction = ArrayIteratorGO.ActionsType.IsComplete,
                OnNext = new FsmEvent("MORE"), OnEnd = new FsmEvent("END")
            });
            // Trace: body 1 has mass 4 and divisor 2, so half is 1 and the new mass is 4. Body 2
            // has mass 16 and divisor 8, so half is 4 and the new mass is 4. Body 3 has mass 64
            // and divisor 16, so half is 8 and the new mass is 8.
            fsm.AddState("Weigh",
                new ArrayIteratorGO { TargetArray = goList, CurrentAction = ArrayIteratorGO.ActionsType.GetCurrent, Storage = current },
                new ArrayIteratorInt { TargetArray = intList, CurrentAction = ArrayIteratorInt.ActionsType.GetCurrent, Storage = divisor },
                new GetValueFromComponent
                {
                    GAME_OBJECT = current, FSM = owner, action = GetValueFromComponent.Action.Get, everyFrame = false,
                    CHOICED_COMPONENT = "UnityEngine.Rigidbody", CHOICED_PROPERTY_INFO = "mass",
                    filedType = GetValueFromComponent.FieldType.Property, fsmFloat = mass
                },
                new DivIntToInt_Float { dividend = divisor, divisor = 2, result = half },
                new DivFloatToFloat { dividend = mass, divisor = half, result = newMass },
                new GetValueFromComponent
                {
                    GAME_OBJECT = current, FSM = owner, action = GetValueFromComponent.Action.Set, everyFrame = false,
                    CHOICED_COMPONENT = "UnityEngine.Rigidbody", CHOICED_PROPERTY_INFO = "mass",
                    filedType = GetValueFromComponent.FieldType.Property, fsmFloat = newMass
                },
                new ArrayIteratorGO { TargetArray = goList, CurrentAction = ArrayIteratorGO.ActionsType.Next },
                new ArrayIteratorInt { TargetArray = intList, CurrentAction = ArrayIteratorInt.ActionsType.Next });
            fsm.AddState("Done");
            fsm.AddTransition("Build", "FINISHED", "Check");
            fsm.AddTransition("Check", "MORE", "Weigh");
            fsm.AddTransition("Check", "END", "Done");
            fsm.AddTransition("Weigh", "FINISHED", "Check");

            // One step runs Build, then Check and Weigh three times, then Done. current keeps the
            // last body fetched, bodies[3].
            EngineHost.Step();
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.Same(bodies[3], current.Value);
            Assert.Equal(new[] { 1f, 4f, 4f, 8f }, System.Array.ConvertAll(bodies, b => b.GetComponent<Rigidbody>().mass));
        }
    }

    // Job 45, the animation actions: GetAnimationNameFromObject picks a door's clip by index, AnimationActions plays it by
    // frames (backwards, after a delay) and waits for the end frame, then FrameAnimatorActionController plays the other clip
    // between two frames through a FrameAnimator and holds it there; a clip the door doesn't hold sends the error event.
    public class PlayMakerAnimationActionsTests
    {
        [Fact]
        public void FsmPlaysTheDoorClipsBetweenFrames()
        {
            EngineHost.Reset();
            GameObject door = new GameObject("Door");
            Animation anim = door.AddComponent<Animation>();
            // Both clips are 3 s long. At 30 fps that is 90 frames, so frames 60, 15 and 30 are 2
            // s, 0.5 s and 1 s.
            anim.AddClip(new AnimationClip { length = 3f }, "open");
            anim.AddClip(new AnimationClip { length = 3f }, "close");
            var owner = new GameObject("logic").AddComponent<PlayMakerFSM>();
            var fsm = owner.Fsm;
            var clipName = fsm.Variables.GetFsmString("clip");
            // Index 1 is the second clip added, close.
            fsm.AddState("Name", new GetAnimationNameFromObject { sourceGameObject = door, animationIndex = 1, nameStorage = clipName });
            // close is played backwards from frame 60 (2 s) to frame 15 (0.5 s) after a 0.5 s
            // delay. CLOSED is raised at the end frame.
            fsm.AddState("Close", new AnimationActions
            {
                SEQUENCE = "1", gameObject = new FsmOwnerDefault { OwnerOption = OwnerOption.SpecifyGameObject, GameObject = door },
                animName = clipName, startFrame = 60, endFrame = 15, delay = 0.5f, finishAfterStart = false,
                finishEvent = new FsmEvent("CLOSED")
            });
            // open plays from frame 30 to frame 60, 1 s to 2 s, and pauses there.
            fsm.AddState("Open", new FrameAnimatorActionController
            {
                currentAction = FrameAnimatorActionController.Action.PlayAnimationFromInterval, anim = anim,
                START_FRAME = 30, END_FRAME = 60, withPause = true, animationName = "open"
            });
            fsm.AddState("Done");
            // slam is not one of the door's clips; this state only checks the error event.
            fsm.AddState("Slam", new AnimationActions
            {
                SEQUENCE = "0", gameObject = new FsmOwnerDefault { OwnerOption = OwnerOption.SpecifyGameObject, GameObject = door },
                animName = "slam", finishAfterStart = false, animationErrorEvent = new FsmEvent("NO CLIP")
            });
            fsm.AddState("Failed");
            fsm.AddTransition("Name", "FINISHED", "Close");
            fsm.AddTransition("Close", "CLOSED", "Open");
            fsm.AddTransition("Open", "FINISHED", "Done");
            fsm.AddTransition("Done", "SLAM", "Slam");
            fsm.AddTransition("Slam", "NO CLIP", "Failed");

            // 10 frames of 1/30 s is 0.33 s, still inside the 0.5 s delay, so close is held at its
            // start time of 2 s.
            EngineHost.Run(10, 1f / 30f);
            Assert.Equal("close", clipName.Value);
            Assert.Equal("Close", owner.ActiveStateName);
            Assert.True(anim.IsPlaying("close"));
            Assert.Equal(2f, anim["close"].time, 4);

            // 50 more frames reach 2 s. From 0.5 s on, 1.5 s backwards at speed 1 takes the clip
            // from 2 s to 0.5 s exactly, so CLOSED has fired, close's speed is back at 1 and open
            // plays.
            EngineHost.Run(50, 1f / 30f);
            Assert.Equal("Open", owner.ActiveStateName);
            Assert.False(anim.IsPlaying("close"));
            Assert.Equal(1f, anim["close"].speed);
            Assert.True(anim.IsPlaying("open"));

            // At the end frame open is paused with speed 0, its time just past 2 s, and the
            // FINISHED transition has reached Done.
            EngineHost.Run(40, 1f / 30f);
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.True(anim.IsPlaying("open"));
            Assert.Equal(0f, anim["open"].speed);
            Assert.InRange(anim["open"].time, 2f, 2.1f);
            // No AnimationListener object is left behind in the scene.
            Assert.Null(GameObject.Find("AnimationListener"));

            // The error event moves the FSM to Failed during SendEvent itself.
            owner.SendEvent("SLAM");
            Assert.Equal("Failed", owner.ActiveStateName);
        }
    }

    // Job 46, activation and animation helpers: ActivateMount shows one mount, ActivateByComponent switches a script type
    // off in a model's parts, StartAnimation loops its clip, StopStartAnimation stops one, AnimationFrame starts the clip at
    // a time, AnimationSpeed runs a clip at double speed and destroys its object when it ends, and AnimationPlayback and
    // playbackAnimInParent play named clips.
    public class ActivationAndAnimationHelpersTests
    {
        /// <summary>
        /// The clip is set as the default and also registered under the same name, so both the
        /// default play and lookups by name find it.
        /// </summary>
        static Animation Animated(string name, string clip, float length)
        {
            Animation anim = new GameObject(name).AddComponent<Animation>();
            anim.clip = new AnimationClip { name = clip, length = length };
            anim.AddClip(anim.clip, clip);
            return anim;
        }

        [Fact]
        public void HelpersMountSwitchAndPlayTheClips()
        {
            EngineHost.Reset();
            ActivateMount mounts = new GameObject("Mounts").AddComponent<ActivateMount>();
            mounts.mount0 = new GameObject("Mount0");
            mounts.mount1 = new GameObject("Mount1");
            mounts.mount2 = new GameObject("Mount2");
            mounts.activateMount1 = true;
            ActivateByComponent model = new GameObject("Model").AddComponent<ActivateByComponent>();
            model.component = "AnimationController";
            AnimationController[] parts = new AnimationController[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject part = new GameObject("Part" + i);
                // Part2 is parented under Part1, so ActivateByComponent has to reach nested parts
                // and not only direct children.
                part.transform.SetParent(i == 2 ? parts[1].transform : model.transform, false);
                parts[i] = part.AddComponent<AnimationController>();
            }

            // Fan has automatic play turned off, so only StartAnimation can be what starts its
            // clip.
            Animation looping = Animated("Fan", "Take 001", 1f);
            looping.playAutomatically = false;
            looping.gameObject.AddComponent<StartAnimation>();
            // Lid is already playing when StopStartAnimation is added; it is expected to be
            // stopped after one step.
            Animation stopped = Animated("Lid", "Take 001", 1f);
            stopped.Play("Take 001");
            stopped.gameObject.AddComponent<StopStartAnimation>();
            // hands is 2 s long and starts at 1.5 s, so after one 0.1 s step it is at 1.6 s and it
            // has ended well before the later 1.5 s run is over.
            Animation framed = Animated("Clock", "hands", 2f);
            framed.playAutomatically = false;
            AnimationFrame frame = framed.gameObject.AddComponent<AnimationFrame>();
            frame.animation = "hands";
            frame.time = 1.5f;
            // fall runs at double speed, so a 0.1 s step puts it at 0.2 s. The 1 s clip ends after
            // 0.5 s, and destroyOnFinish removes the object, checked through Unity's null
            // comparison.
            Animation fast = Animated("Drop", "fall", 1f);
            AnimationSpeed speed = fast.gameObject.AddComponent<AnimationSpeed>();
            speed.animationSpeed = 2f;
            speed.applyToAnimation = new[] { "fall" };
            speed.destroyOnFinish = true;
            Animation waving = Animated("Flag", "wave", 1f);
            waving.playAutomatically = false;
            // Flag and the two targets start idle, so the Play calls below are what start wave on
            // them.
            AnimationPlayback playback = waving.gameObject.AddComponent<AnimationPlayback>();
            Animation[] targets = { Animated("Left", "wave", 1f), Animated("Right", "wave", 1f) };
            playbackAnimInParent inParent = new GameObject("Flags").AddComponent<playbackAnimInParent>();
            inParent.target = new[] { targets[0].gameObject, targets[1].gameObject };
            foreach (Animation target in targets)
            {
                target.playAutomatically = false;
            }

            // One 0.1 s step runs every helper's start: the mount flag is consumed, and only
            // mount1 is shown.
            EngineHost.Step(0.1f);
            Assert.False(mounts.activateMount1);
            Assert.Equal(new[] { false, true, false }, new[] { mounts.mount0.activeSelf, mounts.mount1.activeSelf, mounts.mount2.activeSelf });
            Assert.True(looping.IsPlaying("Take 001"));
            Assert.False(stopped.isPlaying);
            Assert.True(framed.IsPlaying("hands"));
            Assert.Equal(1.6f, framed["hands"].time, 4);
            Assert.True(fast.IsPlaying("fall"));
            Assert.Equal(0.2f, fast["fall"].time, 4);

            // Enable(false) disables every AnimationController found under the model during the
            // call.
            model.Enable(false);
            Assert.All(parts, p => Assert.False(p.enabled));
            playback.Play("wave");
            inParent.playBack("wave");
            Assert.True(waving.IsPlaying("wave"));
            Assert.All(targets, t => Assert.True(t.IsPlaying("wave")));

            // 15 × 0.1 = 1.5 s. The looping Fan still plays, while hands, fall (object destroyed)
            // and the 1 s wave have ended.
            EngineHost.Run(15, 0.1f);
            Assert.True(looping.IsPlaying("Take 001"));
            Assert.False(framed.isPlaying);
            Assert.True(fast == null);
            Assert.False(waving.isPlaying);
        }
    }

    // Job 46, arrows: the hint arrows bob between their bounds (AnimationArrow, AnimationArrow1, AnimationArrow2), the
    // grader arrow slides down along z to its mark and stays, and AnimationArrowScale moves its arrow's shaft.
    public class ArrowsTests
    {
        /// <summary>
        /// Each arrow's lowest and highest heights are recorded over 4 s of steps and compared with
        /// fixed ranges. This checks how far it bobs, not when.
        /// </summary>
        [Fact]
        public void HintArrowsBobBetweenTheirBounds()
        {
            EngineHost.Reset();
            Transform arrow = new GameObject("Arrow").transform;
            arrow.localPosition = new Vector3(0f, 2.29f, 0f);
            arrow.gameObject.AddComponent<AnimationArrow>();
            Transform arrow1 = new GameObject("Arrow1").transform;
            arrow1.localPosition = new Vector3(0f, 1.1f, 0f);
            arrow1.gameObject.AddComponent<AnimationArrow1>();
            Transform arrow2 = new GameObject("Arrow2").transform;
            arrow2.localPosition = new Vector3(0f, 0.25f, 0f);
            arrow2.gameObject.AddComponent<AnimationArrow2>();
            Transform grader = new GameObject("Grader").transform;
            grader.gameObject.AddComponent<AnimationArrowGrader>();
            Transform scaled = new GameObject("Scaled").transform;
            scaled.localPosition = new Vector3(0f, 0.5f, 0f);
            AnimationArrowScale scale = scaled.gameObject.AddComponent<AnimationArrowScale>();
            scale.arrowScale = new GameObject("Shaft");

            // bounds[i] keeps the minimum in x and the maximum in y of each arrow's height,
            // starting from its start height.
            var bounds = new Vector2[3];
            Transform[] bobbing = { arrow, arrow1, arrow2 };
            for (int i = 0; i < 3; i++)
            {
                bounds[i] = new Vector2(bobbing[i].localPosition.y, bobbing[i].localPosition.y);
            }
            for (int frame = 0; frame < 200; frame++)
            {
                EngineHost.Step(0.02f);
                for (int i = 0; i < 3; i++)
                {
                    bounds[i] = new Vector2(Mathf.Min(bounds[i].x, bobbing[i].localPosition.y), Mathf.Max(bounds[i].y, bobbing[i].localPosition.y));
                }
            }
            // The spans asserted are about 0.69 for the first arrow, 0.22 for arrow1 and 0.09 for
            // arrow2.
            Assert.InRange(bounds[0].x, 1.914f, 1.93f);
            Assert.InRange(bounds[0].y, 2.6f, 2.616f);
            Assert.InRange(bounds[1].x, 0.984f, 1f);
            Assert.InRange(bounds[1].y, 1.2f, 1.216f);
            Assert.InRange(bounds[2].x, 0.2274f, 0.23f);
            Assert.InRange(bounds[2].y, 0.32f, 0.3226f);
            // The grader never leaves y 0 and stops between z -2.42 and -2.4.
            Assert.Equal(0f, grader.localPosition.y);
            Assert.InRange(grader.localPosition.z, -2.42f, -2.4f);
            Assert.Equal(new Vector3(0f, 0.5f, 0f), scaled.localPosition);
            // 0.005 a step × 200 steps = 1. The shaft moves while its arrow stays at (0, 0.5, 0).
            Assert.Equal(0.005f * 200, scale.arrowScale.transform.localPosition.x, 1);
        }
    }

    // Job 46, lerps: Lerp and UISpriteLerp swing a colour back and forth with the time, LerpRotation and
    // LerpRotateFromCam ease an object's rotation toward a camera's, and ColorInterpolation fades a material's colour
    // after its delay and puts it back when destroyed.
    public class LerpsTests
    {
        [Fact]
        public void LerpsFollowTheTimeAndTheCamera()
        {
            EngineHost.Reset();
            GameObject main = new GameObject("Main Camera");
            main.AddComponent<Camera>().tag = "MainCamera";
            // The two cameras are turned 90° from identity on different axes, so both followers
            // start 90° away from their targets.
            main.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            GameObject sceneCamera = new GameObject("SceneCamera");
            sceneCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            // Neither follower is told its camera. LerpRotation is checked against the main
            // camera, and LerpRotateFromCam against a camera named SceneCamera.
            Transform follower = new GameObject("Follower").AddComponent<LerpRotation>().transform;
            Transform camFollower = new GameObject("CamFollower").AddComponent<LerpRotateFromCam>().transform;
            GameObject lamp = new GameObject("Lamp");
            MeshRenderer lampRenderer = lamp.AddComponent<MeshRenderer>();
            lamp.AddComponent<Lerp>();
            UISprite sprite = new GameObject("Glow").AddComponent<UISprite>();
            UISpriteLerp spriteLerp = sprite.gameObject.AddComponent<UISpriteLerp>();
            spriteLerp.StartColor = Color.red;
            spriteLerp.EndColor = Color.blue;
            // The fade runs from black to white at speed 1 once its 0.5 s delay has passed.
            ColorInterpolation fade = new GameObject("Fade").AddComponent<ColorInterpolation>();
            fade.mat = new Material(Shader.Find("Standard"));
            fade.uniforColorName = "_Color";
            fade.from = Color.black;
            fade.to = Color.white;
            fade.interpolationSpeed = 1f;
            fade.delay = 0.5f;

            // The fade is started after the first step, at 0.02 s.
            EngineHost.Step(0.02f);
            fade.ChangeColor();
            EngineHost.Run(34, 0.02f);
            // t is computed the same way the lamp and sprite are expected to compute it: PingPong
            // of Time.time over 1. The lamp runs from white to black and the sprite from red to
            // blue.
            float t = Mathf.PingPong(Time.time, 1f);
            Assert.Equal(Color.Lerp(Color.white, Color.black, t), lampRenderer.material.color);
            Assert.Equal(Color.Lerp(Color.red, Color.blue, t), sprite.color);

            // At Time.time 1, PingPong is 1, so the lamp is black and the sprite fully blue. The
            // fade has had about 0.48 s past its delay, and its red is asserted at 0.4–0.55.
            EngineHost.Run(15, 0.02f);
            Assert.Equal(1f, Time.time, 3);
            Assert.Equal(0f, lampRenderer.material.color.r, 3);
            Assert.InRange(sprite.color.b, 0.999f, 1f);
            Assert.InRange(fade.mat.GetColor("_Color").r, 0.4f, 0.55f);
            // Both followers started 90° from their cameras and are expected to close that gap at
            // the same rate, to within 28–37° after 1 s.
            Assert.InRange(Quaternion.Angle(follower.rotation, main.transform.rotation), 28f, 37f);
            Assert.Equal(Quaternion.Angle(follower.rotation, main.transform.rotation), Quaternion.Angle(camFollower.rotation, sceneCamera.transform.rotation), 2);

            // By 2 s the fade has finished at white, and the followers are within 9–15° of their
            // cameras.
            EngineHost.Run(50, 0.02f);
            Assert.Equal(Color.white, fade.mat.GetColor("_Color"));
            Assert.InRange(Quaternion.Angle(follower.rotation, main.transform.rotation), 9f, 15f);
            // Destroy takes effect at the end of the frame. After the step the material is back at
            // its from colour, black.
            Object.Destroy(fade.gameObject);
            EngineHost.Step(0.02f);
            Assert.Equal(Color.black, fade.mat.GetColor("_Color"));
        }
    }

    // Job 46, particles: ChangeParticleColor fades a system's start colour to the chosen one over its time,
    // EmissionController and EmitParticle emit bursts, and RestartParticle clears and replays its systems.
    public class ParticlesTests
    {
        [Fact]
        public void ParticleHelpersFadeEmitAndRestart()
        {
            EngineHost.Reset();
            ParticleSystem flame = new GameObject("Flame").AddComponent<ParticleSystem>();
            flame.emissionRate = 0f;
            ChangeParticleColor tint = flame.gameObject.AddComponent<ChangeParticleColor>();
            // Each colour has its own fade time. ChangeColor(1) picks blue with a time of 1 s.
            tint.color = new[] { Color.red, Color.blue };
            tint.lerpCTime = new[] { 2f, 1f };
            EmissionController bursts = flame.gameObject.AddComponent<EmissionController>();
            ParticleSystem sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
            sparks.Stop();
            EmitParticle emitter = new GameObject("Emitter").AddComponent<EmitParticle>();
            emitter.ps = sparks;
            RestartParticle restart = new GameObject("Restart").AddComponent<RestartParticle>();
            restart.s = new[] { flame, sparks };

            EngineHost.Step(0.02f);
            // Em and Emit add bursts of 7 and 3 particles during the call, with no step between.
            tint.ChangeColor(1);
            bursts.Em(7);
            emitter.Emit(3);
            Assert.Equal(7, flame.particleCount);
            Assert.Equal(3, sparks.particleCount);
            // 20 steps of 0.025 s is 0.5 s, halfway through the 1 s fade.
            EngineHost.Run(20, 0.025f);
            Assert.InRange(flame.startColor.r, 0.4f, 0.6f);
            // The equation reduces to r = 0.5 to three places, the red part halfway through a fade
            // from red to blue.
            Assert.Equal(flame.startColor.r + flame.startColor.b, 1f + flame.startColor.b - flame.startColor.r, 3);
            // 24 more steps reach 1.1 s, past the 1 s fade time, so the start colour is exactly
            // blue.
            EngineHost.Run(24, 0.025f);
            Assert.Equal(Color.blue, flame.startColor);

            // RestartPS clears both systems and plays them again, so both counts are 0 and sparks,
            // stopped earlier, is now playing.
            restart.RestartPS();
            Assert.Equal(0, flame.particleCount);
            Assert.Equal(0, sparks.particleCount);
            Assert.True(sparks.isPlaying);
            // After 1 s of playing, sparks holds 10 particles.
            EngineHost.Run(10, 0.1f);
            Assert.Equal(10, sparks.particleCount);
        }
    }

    // Job 46, line renderers: BindDotLineRenderer and TwoPointsLineRenderer stretch a line between two moving points,
    // LineRendererByTransform draws through its points (world or local), TubeRendererByTransform lays its tube's vertices
    // on them, and DrawLineGlobal traces a moving cursor up to its vertex limit in its own space.
    public class LineRenderersTests
    {
        [Fact]
        public void LinesFollowTheirPointsAndTraceTheCursor()
        {
            EngineHost.Reset();
            Transform a = new GameObject("A").transform;
            Transform b = new GameObject("B").transform;
            b.position = new Vector3(1f, 2f, 3f);
            GameObject dots = new GameObject("Dots");
            LineRenderer dotsLine = dots.AddComponent<LineRenderer>();
            // BindDotLineRenderer uses the LineRenderer on its own object, set up with two
            // vertices. TwoPointsLineRenderer gets none here, so the LineRenderer read back later
            // must be one it adds itself.
            dotsLine.SetVertexCount(2);
            BindDotLineRenderer bind = dots.AddComponent<BindDotLineRenderer>();
            bind.p1 = a;
            bind.p2 = b;
            TwoPointsLineRenderer two = new GameObject("Two").AddComponent<TwoPointsLineRenderer>();
            two.pointA = b;
            two.pointB = a;
            // Points at local y 0, 1 and 2 under a parent at x 10. The last point is (10, 2, 0) in
            // world space and (0, 2, 0) in local space. The path line uses world positions and the
            // tube local ones.
            Transform parent = new GameObject("Parent").transform;
            parent.position = new Vector3(10f, 0f, 0f);
            var points = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                points[i] = new GameObject("P" + i).transform;
                points[i].SetParent(parent, false);
                points[i].localPosition = new Vector3(0f, i, 0f);
            }
            GameObject path = new GameObject("Path");
            LineRenderer pathLine = path.AddComponent<LineRenderer>();
            LineRendererByTransform byTransform = path.AddComponent<LineRendererByTransform>();
            byTransform.points = points;
            byTransform.useLocalPosition = false;
            TubeRenderer tube = path.AddComponent<TubeRenderer>();
            tube.vertices = new[] { new TubeVertex(), new TubeVertex(), new TubeVertex() };
            path.AddComponent<TubeRendererByTransform>().points = points;
            // The trail object sits at z 5, and its line's points are expected in its own space,
            // so a cursor at world (x, 0, 0) appears as (x, 0, -5).
            GameObject trail = new GameObject("Trail");
            trail.transform.position = new Vector3(0f, 0f, 5f);
            DrawLineGlobal draw = trail.AddComponent<DrawLineGlobal>();
            draw.cursor = new GameObject("Cursor").transform;
            draw.MaxVertSize = 4;

            EngineHost.Step(0.02f);
            // A is moved after the first step, so the later checks show that both lines follow a
            // point that moves.
            a.position = new Vector3(-1f, 0f, 0f);
            draw.SetActive(true);
            // Six cursor moves to x 0.5, 1, …, 3 with a limit of 4 vertices. The line keeps the
            // first four, 0.5 to 2, and adds none after the limit.
            for (int i = 1; i <= 6; i++)
            {
                draw.cursor.position = new Vector3(i * 0.5f, 0f, 0f);
                EngineHost.Step(0.02f);
            }
            Assert.Equal(a.position, dotsLine.GetPosition(0));
            Assert.Equal(b.position, dotsLine.GetPosition(1));
            LineRenderer twoLine = two.GetComponent<LineRenderer>();
            Assert.Equal(b.position, twoLine.GetPosition(0));
            Assert.Equal(a.position, twoLine.GetPosition(1));
            Assert.Equal(3, pathLine.positionCount);
            Assert.Equal(new Vector3(10f, 2f, 0f), pathLine.GetPosition(2));
            Assert.Equal(new Vector3(0f, 2f, 0f), tube.vertices[2].point);
            LineRenderer trailLine = trail.GetComponent<LineRenderer>();
            Assert.Equal(4, trailLine.positionCount);
            Assert.Equal(new Vector3(0.5f, 0f, -5f), trailLine.GetPosition(0));
            Assert.Equal(new Vector3(2f, 0f, -5f), trailLine.GetPosition(3));

            // Clear empties the trail's line at once.
            draw.Clear();
            Assert.Equal(0, trailLine.positionCount);
        }
    }

    // Job 46, sliders: MoveSliderValue sweeps a Slider up from its low bound a step a frame, and MultiplySliderController
    // hands the slider to the handle being held, which the mouse then sets along the track until it lets go.
    public class SlidersTests
    {
        [Fact]
        public void SliderSweepsThenFollowsTheHeldHandle()
        {
            EngineHost.Reset();
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            GameObject track = new GameObject("Track");
            track.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 0.2f);
            Slider slider = track.AddComponent<Slider>();
            slider.min = new GameObject("Min").transform;
            slider.min.SetParent(track.transform, false);
            slider.min.localPosition = new Vector3(-0.5f, 0f, 0f);
            slider.max = new GameObject("Max").transform;
            slider.max.SetParent(track.transform, false);
            slider.max.localPosition = new Vector3(0.5f, 0f, 0f);
            slider.slideObject = new GameObject("Knob").transform;
            slider.slideObject.SetParent(track.transform, false);
            // The track runs from -0.5 to 0.5, and maxf is 10, so a value v puts the knob at local
            // x v / 10 - 0.5.
            slider.maxf = 10f;
            var values = new System.Collections.Generic.List<float>();
            slider.evenChangeValue = v => values.Add(v);
            // The sweep starts at the bottom and steps 2.5 a frame up to 10: 0, 2.5, 5, 7.5 and 10
            // over five frames. At the top it stops and disables the slider and the track's
            // collider.
            MoveSliderValue sweep = track.AddComponent<MoveSliderValue>();
            sweep.Step = 2.5f;
            sweep.HightTreshold = 10f;
            sweep.StartFrom = MoveSliderValue.Bound.Bottom;
            GameObject handle = new GameObject("Handle");
            handle.transform.SetParent(track.transform, false);
            // The handle is 2 units above the track, so a click on it hits its own box and not the
            // track.
            handle.transform.localPosition = new Vector3(0f, 2f, 0f);
            handle.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            handle.AddComponent<MultiplySliderController>().slider = slider;

            // Six frames give one more than the five values, and the sixth adds nothing since the
            // sweep has stopped.
            EngineHost.Run(6);
            Assert.Equal(new[] { 0f, 2.5f, 5f, 7.5f, 10f }, values);
            Assert.Equal(0.5f, slider.slideObject.localPosition.x, 4);
            Assert.False(sweep.isMove);
            Assert.False(slider.enabled);
            Assert.False(track.GetComponent<Collider>().enabled);

            // Pressing on the handle hands it the slider: the slider is enabled again, with the
            // handle as its slideObject.
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(handle.transform.position));
            EngineHost.MouseDown(0);
            EngineHost.Step();
            Assert.True(slider.enabled);
            Assert.Same(handle.transform, slider.slideObject);
            // The mouse over world x -0.3 gives (-0.3 + 0.5) × 10 = 2, so the value is about 2 and
            // the handle sits at local x 2 / 10 - 0.5 = -0.3.
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(-0.3f, 0f, 0f)));
            EngineHost.Step();
            Assert.InRange(slider.value, 1.9f, 2.1f);
            Assert.Equal(slider.value, values[values.Count - 1]);
            Assert.Equal(new Vector3(slider.value / 10f - 0.5f, 0f, 0f), handle.transform.localPosition);
            // Releasing the mouse disables the slider again and leaves the track's collider off.
            EngineHost.MouseUp(0);
            EngineHost.Step();
            Assert.False(slider.enabled);
            Assert.False(track.GetComponent<Collider>().enabled);
        }
    }

    // Job 46, drag helpers and handles: a DragHandler's drag moves MoveHandle's target along its axis within its range,
    // a RotationHandler's drag turns RotateHandle's target by the swept angle, DragAndDropObject follows the cursor and
    // turns on the right button in its no-AR mode, and MouseDragScript plays its clip on hover and back on leaving.
    public class DragHelpersTests
    {
        /// <summary>
        /// World positions are turned into screen points through the main camera, so each test must
        /// create its camera before calling this.
        /// </summary>
        static Vector3 Screen(Vector3 world)
        {
            return Camera.main.WorldToScreenPoint(world);
        }

        [Fact]
        public void HandlesMoveAndTurnTheirTargets()
        {
            EngineHost.Reset();
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            GameObject moveGo = new GameObject("MoveHandle");
            moveGo.AddComponent<BoxCollider>();
            MoveHandle move = moveGo.AddComponent<MoveHandle>();
            // The handle moves along local right, clamped to [-1, 1]. Dragging to x 0.5 gives
            // about 0.5, and dragging to x 2 clamps to 1.
            move.LocalDirection = Vector3.right;
            move.Min = -1f;
            move.Max = 1f;
            move.MoveTarget = new GameObject("Carriage").transform;
            move.Handlers.Add(moveGo.AddComponent<DragHandler>());
            GameObject ringGo = new GameObject("Ring");
            // Turned 90° about x, the ring's local up points along the camera's view, so a drag on
            // the screen sweeps an angle about that axis.
            ringGo.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            ringGo.AddComponent<BoxCollider>();
            RotateHandle rotate = ringGo.AddComponent<RotateHandle>();
            rotate.RotateTarget = new GameObject("Turntable").transform;
            rotate.Handlers.Add(ringGo.AddComponent<RotationHandler>());
            GameObject box = new GameObject("Box");
            box.transform.position = new Vector3(0f, -2f, 0f);
            DragAndDropObject drop = box.AddComponent<DragAndDropObject>();
            GameObject fan = new GameObject("Fan");
            fan.transform.position = new Vector3(3f, 3f, 0f);
            fan.AddComponent<BoxCollider>();
            Animation fanAnim = fan.AddComponent<Animation>();
            fanAnim.playAutomatically = false;
            fanAnim.AddClip(new AnimationClip(), "Take 001");
            // MouseDragScript is expected to play its clip forward while the mouse is over the fan
            // and backwards once it leaves.
            fan.AddComponent<MouseDragScript>();
            EngineHost.SetMousePosition(Vector3.zero);
            EngineHost.Step();

            // The carriage follows the handle's value, so its local x equals CurrentValue.
            EngineHost.Drag(moveGo, Screen(Vector3.zero), Screen(new Vector3(0.5f, 0f, 0f)), 10);
            Assert.InRange(move.CurrentValue, 0.49f, 0.5f);
            Assert.Equal(move.CurrentValue, move.MoveTarget.localPosition.x, 4);
            EngineHost.Drag(moveGo, Screen(Vector3.zero), Screen(new Vector3(2f, 0f, 0f)), 10);
            Assert.Equal(1f, move.CurrentValue);
            Assert.Equal(1f, move.MoveTarget.localPosition.x, 4);

            // Dragging from world right to world up sweeps 90°, so the turntable's right axis is
            // expected to end up pointing up.
            EngineHost.Drag(ringGo, Screen(Vector3.right), Screen(Vector3.up), 30);
            Assert.InRange(Vector3.Distance(Vector3.up, rotate.RotateTarget.right), 0f, 0.1f);

            // Test is set twice with a step after each. The first step disables the box's
            // collider; the second turns on no-AR mode and enables the collider again.
            drop.Test = true;
            EngineHost.Step();
            Assert.False(box.GetComponent<BoxCollider>().enabled);
            drop.Test = true;
            EngineHost.Step();
            Assert.True(drop.ActivateNoAR);
            Assert.True(box.GetComponent<BoxCollider>().enabled);
            // A right-button press turns the box by 5°.
            EngineHost.MouseDown(1);
            EngineHost.Step();
            EngineHost.MouseUp(1);
            Assert.Equal(5f, Quaternion.Angle(Quaternion.identity, box.transform.rotation), 3);
            // Dragging the box follows the cursor to within 0.001 of (1, -1, 0).
            EngineHost.Drag(box, Screen(box.transform.position), Screen(new Vector3(1f, -1f, 0f)), 5);
            Assert.InRange(Vector3.Distance(new Vector3(1f, -1f, 0f), box.transform.position), 0f, 0.001f);

            // Three default steps of hover put the clip at 3/60 s, so each default step is 1/60 s.
            EngineHost.SetMousePosition(Screen(fan.transform.position));
            EngineHost.Run(3);
            Assert.True(fanAnim.IsPlaying("Take 001"));
            Assert.Equal(1f, fanAnim["Take 001"].speed);
            Assert.Equal(3f / 60f, fanAnim["Take 001"].time, 3);
            // Once the mouse leaves, the speed is -1, and one step takes the time back from 3/60
            // to 2/60.
            EngineHost.SetMousePosition(Vector3.zero);
            EngineHost.Step();
            Assert.Equal(-1f, fanAnim["Take 001"].speed);
            Assert.Equal(2f / 60f, fanAnim["Take 001"].time, 3);
        }
    }

    // Job 46, mesh helpers: TorusMeshCollider builds its collider's torus, ReverseNormals turns a mesh inside out,
    // VertextColor colours the vertices by their distance from a target, and L07_10_CombineMesh merges the children's
    // meshes into its own, hiding them.
    public class MeshHelpersTests
    {
        /// <summary>
        /// A right triangle in the xy plane. Its normals all point the same way, and a fresh copy
        /// serves as the reference for the flipped mesh.
        /// </summary>
        static Mesh Triangle()
        {
            Mesh mesh = new Mesh();
            mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up };
            mesh.triangles = new[] { 0, 1, 2 };
            mesh.RecalculateNormals();
            return mesh;
        }

        [Fact]
        public void MeshHelpersBuildFlipColourAndCombine()
        {
            EngineHost.Reset();
            TorusMeshCollider torus = new GameObject("Torus").AddComponent<TorusMeshCollider>();
            GameObject inside = new GameObject("Sky");
            inside.AddComponent<MeshFilter>().sharedMesh = Triangle();
            inside.AddComponent<ReverseNormals>();
            GameObject heat = new GameObject("Heat");
            Mesh painted = Triangle();
            painted.colors = new Color[3];
            heat.AddComponent<MeshFilter>().sharedMesh = painted;
            VertextColor colour = heat.AddComponent<VertextColor>();
            // Vertex red is distance to target / max. Vertex 0 at the origin is 1 from (0, 1, 0),
            // giving 0.5; vertex 1 at (1, 0, 0) is √2 away, giving √2 / 2; vertex 2 sits on the
            // target, giving 0.
            colour.max = 2f;
            colour.target = new GameObject("Source").transform;
            colour.target.localPosition = new Vector3(0f, 1f, 0f);
            GameObject rope = new GameObject("Rope");
            rope.AddComponent<MeshFilter>();
            rope.AddComponent<MeshRenderer>();
            // Two triangle parts at local z 1 and 2. The combined mesh has 6 vertices, and the
            // last, the second part's up vertex, is at (0, 1, 2) in the rope's space.
            GameObject[] parts = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                parts[i] = new GameObject("Part" + i);
                parts[i].transform.SetParent(rope.transform, false);
                parts[i].transform.localPosition = new Vector3(0f, 0f, i + 1f);
                parts[i].AddComponent<MeshFilter>().sharedMesh = Triangle();
            }
            rope.AddComponent<L07_10_CombineMesh>();

            // One step runs every helper's start: the torus is built, the normals flipped, the
            // vertices coloured and the meshes combined.
            EngineHost.Step();
            Mesh torusMesh = torus.GetComponent<MeshCollider>().sharedMesh;
            // 34 × 12 vertices, with six indices, one quad, for each vertex as the rings wrap
            // around.
            Assert.Equal(34 * 12, torusMesh.vertexCount);
            Assert.Equal(34 * 12 * 6, torusMesh.triangles.Length);
            // Extents of (1.1, 0.1, 1.1) fit a ring of radius 1 in the xz plane with a tube of
            // radius 0.1.
            Assert.InRange(Vector3.Distance(new Vector3(1.1f, 0.1f, 1.1f), torusMesh.bounds.extents), 0f, 0.01f);
            Mesh flipped = inside.GetComponent<MeshFilter>().mesh;
            // The flip swaps the first two indices of each triangle, 0, 1, 2 → 1, 0, 2, and
            // negates every normal.
            Assert.Equal(new[] { 1, 0, 2 }, flipped.GetTriangles(0));
            Vector3 outward = Triangle().normals[0];
            Assert.All(flipped.normals, n => Assert.Equal(-outward, n));
            Color[] colours = heat.GetComponent<MeshFilter>().mesh.colors;
            Assert.Equal(new[] { 0.5f, Mathf.Sqrt(2f) / 2f, 0f }, System.Array.ConvertAll(colours, c => c.r));
            Mesh combined = rope.GetComponent<MeshFilter>().mesh;
            // The parts themselves are deactivated once merged, while the rope stays active to
            // show the combined mesh.
            Assert.Equal(6, combined.vertexCount);
            Assert.Equal(new Vector3(0f, 1f, 2f), combined.vertices[5]);
            Assert.True(rope.activeSelf);
            Assert.All(parts, p => Assert.False(p.activeSelf));
        }
    }
}
