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
        [Fact]
        public void DemoFsmWalksTheXmlStagesAndStartsEachOnTheLogicFsm()
        {
            EngineHost.Reset();
            GuiPrefabTests.ForgetGui();
            EngineHost.RegisterScene("Demo 07.19", () => { });
            Application.LoadLevel("Demo 07.19");
            GUIManager gui = GUIManager.Instance;
            EngineHost.Step();
            UserActionLogger.StartNewLabOrDemoAction(ScenesDescriptions.Current);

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

            var demo = new GameObject("Demo").AddComponent<DemoXML>();
            demo.xml = new TextAsset("<Stages><Stage stageName=\"Котёл\" eventName=\"BOILER\"/>"
                + "<Stage stageName=\"Турбина\" eventName=\"TURBINE\"/><Stage eventName=\"GENERATOR\"/></Stages>");

            var owner = new GameObject("DemoFSM").AddComponent<PlayMakerFSM>();
            var fsm = owner.Fsm;
            var demoGo = fsm.Variables.GetFsmGameObject("demo");
            demoGo.Value = demo.gameObject;
            var top = fsm.Variables.GetFsmString("top");
            var bottom = fsm.Variables.GetFsmString("bottom");
            var measureText = fsm.Variables.GetFsmString("measureText");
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
            fsm.AddTransition("Status", "FIRST", "First");
            fsm.AddTransition("Status", "MIDDLE", "Middle");
            fsm.AddTransition("Status", "LAST", "Last");
            fsm.AddTransition("First", "NEXT", "Next");
            fsm.AddTransition("Middle", "NEXT", "Next");
            fsm.AddTransition("Last", "NEXT", "Exit");

            EngineHost.Step();
            Assert.True(gui.MeasureButton.IsVisible());
            Assert.True(gui.StartButton.gameObject.activeSelf);
            Assert.True(gui.DemoButtons.Visible);
            Assert.Equal("First", owner.ActiveStateName);
            Assert.Equal("Boiler", logic.ActiveStateName);
            Assert.Equal("Превращение энергии в паровой турбине", top.Value);
            Assert.Equal("Котёл", bottom.Value);
            Assert.Equal("СТАРТ", gui.MeasureButton.GetText());

            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Middle", owner.ActiveStateName);
            Assert.Equal("Turbine", logic.ActiveStateName);
            Assert.Equal("Турбина", bottom.Value);
            Assert.Equal("ДАЛЕЕ", gui.MeasureButton.GetText());

            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Last", owner.ActiveStateName);
            Assert.Equal("Generator", logic.ActiveStateName);
            Assert.Equal(string.Empty, bottom.Value);
            Assert.Equal("ВЫХОД", gui.MeasureButton.GetText());

            EngineHost.Click(gui.DemoButtons.PreviousButton);
            Assert.Equal("Middle", owner.ActiveStateName);
            Assert.Equal("Turbine", logic.ActiveStateName);

            EngineHost.Click(gui.MeasureButton.gameObject);
            EngineHost.Click(gui.MeasureButton.gameObject);
            Assert.Equal("Exit", owner.ActiveStateName);
        }
    }

    // Job 44, demo 07.21 (transformation of mechanical energy): the stage FSM's PM_Script_D0721 drops the duck (Click), whose
    // Energy turns potential into kinetic while it falls, GUI_logic scales the bars, and the floor's triger zone stops it;
    // stage two releases the spring (BlendShapesAndAnimCol) that throws the stone up, kinetic turning into potential.
    public class DemosTests
    {
        static GameObject Make(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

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
            Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
            Make("kleshnya").AddComponent<Animator>();
            GameObject strelka = MakeArrow("strelka");
            GameObject strelka1 = MakeArrow("strelka1");
            Make("point");
            Make("point2");

            Transform stepOne = Make("StepOne").transform;
            stepOne.localPosition = new Vector3(1000f, 1000f, 1000f);
            GameObject duck = Make("Utka", stepOne);
            duck.tag = "object";
            duck.transform.localPosition = new Vector3(0f, 2f, 0f);
            duck.AddComponent<Rigidbody>().useGravity = false;
            BoxCollider duckCollider = duck.AddComponent<BoxCollider>();
            duckCollider.size = new Vector3(0.2f, 0.2f, 0.2f);
            duckCollider.enabled = false;
            Energy duckEnergy = duck.AddComponent<Energy>();
            duckEnergy.speed = 100;
            Click click = duck.AddComponent<Click>();
            GameObject floor = Make("Floor", stepOne);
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
            springScript._BlendShape = 100f;
            springScript.silaRazjatiya = 200f;
            Energy stoneEnergy = Make("Kamen", stepTwo).AddComponent<Energy>();
            stoneEnergy.speed = 100;

            GUI_logic bars = Make("GUI").AddComponent<GUI_logic>();
            bars.StaepOne = click;
            bars.StepTwo = springScript;
            bars.Cube_Ek = Make("Ek");
            bars.Cube_Ep = Make("Ep");
            bars.ActivateStepOne = true;

            var owner = Make("logic").AddComponent<PlayMakerFSM>();
            owner.Fsm.AddState("StageOne", new PM_Script_D0721 { ScriptStageOne = click, StepOne = stepOne.gameObject, ActivateStageOne = true });
            owner.Fsm.AddState("StageTwo", new PM_Script_D0721
            {
                ScriptStageTwo = springScript, StepOne = stepOne.gameObject, StepTwo = stepTwo.gameObject,
                ActivateStageTwo = true, ActivateNullPosStageTwo = true
            });
            owner.Fsm.AddTransition("StageOne", "NEXT", "StageTwo");

            EngineHost.Run(16, 0.02f);
            Assert.Equal(Vector3.zero, stepOne.localPosition);
            Assert.True(GameObject.Find("kleshnya").GetComponent<Animator>().GetBool("srabotaet"));
            Assert.True(strelka1.GetComponent<Animator>().GetBool("pusk"));
            Assert.True(duck.transform.position.y < 1.7f && duck.transform.position.y > 0.5f);
            Assert.InRange(duckEnergy._EnergyKinetic, 20f, 40f);
            Assert.Equal(100f, duckEnergy._EnergyKinetic + duckEnergy._EnergyPotencial, 3);
            Assert.Equal(click.ek, bars.Cube_Ek.transform.localScale.z, 3);
            Assert.Equal(click.ep, bars.Cube_Ep.transform.localScale.z, 3);

            EngineHost.Run(30, 0.02f);
            Assert.Equal(0f, duckEnergy._EnergyKinetic);
            Assert.Equal(0f, duckEnergy._EnergyPotencial);
            Assert.False(duckEnergy.kinetUp || duckEnergy.potencDown);
            Assert.False(click.gotov);
            Assert.False(strelka1.GetComponent<Animator>().GetBool("pusk"));
            Assert.False(strelka1.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled);
            Assert.False(springScript.pokFt);

            owner.SendEvent("NEXT");
            bars.ActivateStepOne = false;
            bars.ActivateStepTwo = true;
            Assert.Equal(new Vector3(1000f, 1000f, 1000f), stepOne.localPosition);
            Assert.Equal(new Vector3(0f, -0.3f, 0f), stepTwo.localPosition);
            EngineHost.Run(16, 0.02f);
            Assert.True(strelka.GetComponent<Animator>().GetBool("pusk"));
            Assert.InRange(stoneEnergy._EnergyKinetic, 60f, 75f);
            Assert.Equal(100f, stoneEnergy._EnergyKinetic + stoneEnergy._EnergyPotencial, 3);
            Assert.InRange(springScript._BlendShape, 30f, 45f);
            Assert.Equal(springScript.ep, bars.Cube_Ep.transform.localScale.z, 3);
            Assert.Equal(0.3f - 0.0056f * spring.GetComponent<SkinnedMeshRenderer>().GetBlendShapeWeight(0), plate.transform.localPosition.z, 4);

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
            ParticleSystem waves = Make("Particle System").AddComponent<ParticleSystem>();
            waves.Stop();
            GameObject hammer = Make("molotochek");
            Animator hammerAnimator = hammer.AddComponent<Animator>();
            MeshRenderer hammerMesh = Make("Mesh", hammer.transform).AddComponent<MeshRenderer>();
            hammerMesh.enabled = false;
            GameObject fork = Make("Kamerton");
            Animator forkAnimator = fork.AddComponent<Animator>();
            for (int i = 0; i < 4; i++)
            {
                Make("Part" + i, fork.transform).AddComponent<SkinnedMeshRenderer>().enabled = i < 2;
            }
            OnClickKamertone kamertone = fork.AddComponent<OnClickKamertone>();
            EngineHost.Step(0.05f);
            Assert.False(forkAnimator.enabled);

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
            Assert.Equal(0.6f, forkAnimator.GetFloat("smena"));
            Assert.True(hammerMesh.enabled);
            EngineHost.Run(10, 0.05f);
            Assert.False(hammerMesh.enabled);
            Assert.False(hammerAnimator.GetBool("udar"));

            kamertone.SetSlomo(false);
            Assert.False(waves.isPlaying);
            Assert.Equal(0.3f, forkAnimator.GetFloat("smena"));
            Assert.True(fork.transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().enabled);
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
            Animation anim = relayGo.AddComponent<Animation>();
            Relay relay = relayGo.AddComponent<Relay>();
            relay.cleat1 = new GameObject("Cleat1").AddComponent<Cleat>();
            relay.cleat1.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            relay.cleat2 = new GameObject("Cleat2").AddComponent<Cleat>();
            relay.cleat2.transform.position = new Vector3(5f, 0f, 0f);
            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>().tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            relay.button = new GameObject("Button").AddComponent<ClickOnObject>();
            relay.button.transform.localPosition = new Vector3(-3f, 0f, 0.27f);
            relay.button.gameObject.AddComponent<BoxCollider>();
            relay.cover = new GameObject("Cover");
            relay.lamp = new GameObject("Lamp").AddComponent<RelayLamp>();
            relay.lamp.lightingMaterial = new Material(Shader.Find("Particles/Additive"));
            relay.lamp.lightingMaterial.SetColor("_TintColor", new Color(1f, 1f, 0f, 1f));
            GameObject plug = new GameObject("Plug");
            plug.transform.position = new Vector3(0f, 3f, 0f);
            plug.AddComponent<BoxCollider>();
            plug.AddComponent<Rigidbody>().isKinematic = true;
            relay.cleat1.target = plug;
            EngineHost.Step();
            Assert.Equal(0f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);

            MouseClick(relay.button.gameObject);
            Assert.False(anim.isPlaying);
            Assert.False(relay.IsOpen);

            plug.transform.position = Vector3.zero;
            EngineHost.Step(0.02f);
            Assert.True(relay.IsOpen);
            Assert.Equal(Quaternion.Euler(-90f, 180f, 180f).eulerAngles, relay.cover.transform.localRotation.eulerAngles);

            MouseClick(relay.button.gameObject);
            Assert.True(anim.IsPlaying("magnetic"));
            Assert.Equal(1f, anim["magnetic"].speed);
            Assert.Equal(0.25f, relay.button.transform.localPosition.z);
            relay.EndAnimation();
            EngineHost.Run(20, 0.02f);
            Assert.True(relay.lamp.IsSwitched);
            Assert.Equal(1f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);

            MouseClick(relay.button.gameObject);
            Assert.Equal(-1f, anim["magnetic"].speed);
            Assert.Equal(0.27f, relay.button.transform.localPosition.z);

            plug.transform.position = new Vector3(0f, 3f, 0f);
            EngineHost.Run(20, 0.02f);
            Assert.False(relay.IsOpen);
            Assert.False(relay.lamp.IsSwitched);
            Assert.Equal(0f, relay.lamp.lightingMaterial.GetColor("_TintColor").a);
        }
    }

    // Job 45: a lab's measuring FSM built from the helper actions: ClickOnObjectPMController waits for a button, the
    // readings go into a CustomArray (ArrayBuilderString) and come out through ArrayIteratorString, ConvertStringToFloat,
    // AverageValue, FloatRound and MultiplyIntToFloat work them out, and CallEventOnClick starts it over.
    public class PlayMakerHelperActionsTests
    {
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

            fsm.AddState("Wait", new ClickOnObjectPMController
            {
                action = ClickOnObjectPMController.Action.List,
                listTarget = new FsmGameObject[] { measure, skip },
                listEvent = new[] { new FsmEvent("MEASURE"), new FsmEvent("SKIP") },
                storeClickedObject = clicked
            });
            fsm.AddState("Skipped");
            fsm.AddState("Fill",
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.Clear },
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.AddArray, Items = new FsmString[] { "12", "15", "99", "20" } },
                new ArrayBuilderString { TargetArray = list, CurrentAction = ArrayBuilderString.ActionsType.RemoveAt, RemoveIndex = 2 },
                new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.Reset });
            fsm.AddState("Check", new ArrayIteratorString
            {
                TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.IsComplete,
                OnNext = new FsmEvent("MORE"), OnEnd = new FsmEvent("END")
            });
            var slots = new[] { v1, v2, v3 };
            for (int i = 0; i < 3; i++)
            {
                fsm.AddState("Read" + i,
                    new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.GetCurrent, Storage = text },
                    new ConvertStringToFloat { stringValue = text, floatValue = slots[i] },
                    new ArrayIteratorString { TargetArray = list, CurrentAction = ArrayIteratorString.ActionsType.Next });
                fsm.AddTransition("Read" + i, "FINISHED", i < 2 ? "Read" + (i + 1) : "Check");
            }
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
            GameObject again = new GameObject("AgainButton");
            CallEventOnClick callEvent = again.AddComponent<CallEventOnClick>();
            callEvent.fsm = owner;
            callEvent.evnt = new FsmEvent("AGAIN");

            EngineHost.Step();
            Assert.Equal("Wait", owner.ActiveStateName);
            EngineHost.Click(measure);
            Assert.Same(measure, clicked.Value);
            Assert.Equal("Done", owner.ActiveStateName);
            Assert.Equal(new[] { 12f, 15f, 20f }, new[] { v1.Value, v2.Value, v3.Value });
            Assert.Equal(47f / 3f, average.Value, 5);
            Assert.Equal(15.67f, rounded.Value);
            Assert.Equal(47f, total.Value, 4);

            EngineHost.Click(measure);
            Assert.Equal("Done", owner.ActiveStateName);
            EngineHost.Click(again);
            Assert.Equal("Wait", owner.ActiveStateName);
            EngineHost.Click(skip);
            Assert.Same(skip, clicked.Value);
            Assert.Equal("Skipped", owner.ActiveStateName);
        }
    }

    // Job 46: the switchers as demo 09.09 joins them: a click on an ActivateNext arrow moves the ExecutableObjectSwitcher
    // to the jet van, whose Execute starts its boiling and steam ramp (particles) until it sinks; the FSM's
    // ObjectSwitcherActions and GetCurrentGameObjectFromSwitch switch back and read the active object.
    public class GenericBehavioursTests
    {
        [Fact]
        public void SwitcherExecutesTheJetVanAndSwitchesBack()
        {
            EngineHost.Reset();
            GameObject root = new GameObject("Experiments");
            GameObject idle = new GameObject("A_Idle");
            idle.transform.SetParent(root.transform, false);
            GameObject van = new GameObject("B_JetVan");
            van.transform.SetParent(root.transform, false);
            Demo_09_09_Jet_Van jetVan = van.AddComponent<Demo_09_09_Jet_Van>();
            jetVan.boiling = new GameObject("Boiling").AddComponent<ParticleSystem>();
            jetVan.steam = new GameObject("Steam").AddComponent<ParticleSystem>();
            jetVan.fire = new GameObject("Fire").AddComponent<ParticleSystem>();
            ExecutableObjectSwitcher switcher = root.AddComponent<ExecutableObjectSwitcher>();
            GameObject arrow = new GameObject("NextArrow");
            arrow.AddComponent<ActivateNext>().sobj = switcher;
            Assert.True(idle.activeSelf);
            Assert.False(van.activeSelf);

            EngineHost.Click(arrow);
            Assert.False(idle.activeSelf);
            Assert.True(van.activeSelf);
            Assert.Equal(1f, jetVan.boiling.emissionRate);
            EngineHost.Run(100, 0.02f);
            Assert.Equal(Mathf.Pow(1.02f, 100), jetVan.boiling.emissionRate, 1);
            Assert.Equal(0f, jetVan.steam.emissionRate);
            Assert.Equal(0f, van.transform.position.y);

            EngineHost.Run(400, 0.02f);
            Assert.InRange(jetVan.boiling.emissionRate, 100f, 102f);
            Assert.InRange(jetVan.steam.emissionRate, 100f, 102f);
            Assert.Equal(jetVan.steam.emissionRate / 10f, jetVan.steam.startLifetime);
            Assert.True(van.transform.position.y < -1f);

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
        }
    }
}
