/*
 * Integration tests for the tutorial scene, AR marker tracking, the missing-camera warning and the
 * pinch gesture, each driving the engine frame by frame through EngineHost. Each test starts with
 * EngineHost.Reset and then Ar.Forget, because the GUI and the per-marker events are static and
 * would otherwise carry over from earlier tests. Scenes are registered as callbacks that build
 * their objects when Application.LoadLevel loads them; the test keeps the built objects in
 * captured locals so it can assert on them afterwards. Static settings that a test changes, such
 * as the AR setting and the depth scale, are put back in finally blocks.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using IXDETO.ThreeGenUI;
using IXDETO.Tutorial;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Jobs19_20
{
    /// <summary>
    /// Helpers shared by the tests below: state resets, a direct UI click and empty child objects.
    /// </summary>
    static class Ar
    {
        // Forgets the per-marker event sources (MarkerObjectsBehaviour keeps them in a static) and the stand-in world's markers.
        internal static void Forget()
        {
            GuiPrefabTests.ForgetGui();
            ((IDictionary)typeof(MarkerObjectsBehaviour).GetField("events", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Markers 0 to 3 are all reported as not seen, at the origin with no rotation.
            for (int i = 0; i < 4; i++)
            {
                ARWrapperHost.SetMarker(i, false, Vector3.zero, Quaternion.identity);
            }
        }

        internal static void Click(GameObject go)
        {
            // Runs only the click handlers on this object, such as a uGUI Button's, with no
            // raycast, so screen position and camera do not matter.
            ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        internal static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            // With worldPositionStays false the new object keeps its zero local position, so it
            // sits exactly at the parent's origin.
            go.transform.SetParent(parent, false);
            return go;
        }
    }

    // Job 19: the tutorial scene marks the tutorial as shown; its FSM waits for the user to orbit the camera, the stage
    // list's button sends the FSM on and sets the drag stage (both magnets, fields on click, dragging the second magnet
    // pushes the first until the task counts as done), and the AR stage switches the rig, which the FSM hears.
    public class TutorialSceneTests
    {
        [Fact]
        public void TutorialStagesAdvanceByOrbitListClickAndMagnetDrag()
        {
            EngineHost.Reset();
            Ar.Forget();
            // Gives the AR switch at stage 5 a webcam to use; without one the AR rig would not
            // load.
            EngineHost.AddWebCamDevice("USB Camera");
            CamManager.ARActive = false;
            StageableObject stages = null;
            PlayMakerFSM tutorial = null;
            TutorialList list = null;
            // The callback runs when LoadLevel loads the scene, which fills the captured locals.
            EngineHost.RegisterScene("TutorialScene", () =>
            {
                new GameObject("Tutorial").AddComponent<TutorialScene>();
                stages = new GameObject("Magnets").AddComponent<StageableObject>();
                // Stage 3 is the drag stage set by the list's Drag entry, and stage 5 switches to
                // AR.
                stages.MaxStages = 5;
                GameObject baseMagnet = Ar.Child(stages.transform, "BaseMagnet");
                GameObject second = Ar.Child(stages.transform, "SecondMagnet");
                second.transform.localPosition = new Vector3(3, 0, 0);
                stages.BaseMagnet = baseMagnet.AddComponent<TutorialMagnetController>();
                stages.SecondMagnet = second.AddComponent<TutorialSecondMagnetController>();
                foreach (GameObject magnet in new[] { baseMagnet, second })
                {
                    var mover = magnet.AddComponent<SecondMagnetMover>();
                    // Each magnet's mover targets the other magnet, so dragging one pushes the
                    // other, within local X from -10 to 10.
                    mover.Target = (magnet == second ? baseMagnet : second).transform;
                    mover.MinLocaX = -10;
                    mover.MaxLocalX = 10;
                    magnet.AddComponent<ClickOnMagnet>();
                    Ar.Child(magnet.transform, "Field");
                }

                tutorial = new GameObject("TutorialFSM").AddComponent<PlayMakerFSM>();
                Fsm fsm = tutorial.Fsm;
                // Leaves Orbit with ROTATED once the camera has turned more than 20 on X and 5 on
                // Y.
                fsm.AddState("Orbit", new MouseOrbitAction { Action = MouseOrbitAction.ActionType.Rotate, XDifferenceCondition = 20f, YDiffererenceCondition = 5f, OnTargetCondition = new FsmEvent("ROTATED") });
                fsm.AddTransition("Orbit", "ROTATED", "Choose");
                fsm.AddState("Choose");
                fsm.AddTransition("Choose", "DRAG", "Drag");
                // Raises AR when the rig changes to AR, and ARResetToNormal then turns AR off and
                // finishes into Done.
                fsm.AddState("Drag", new ARChangeEventAction { OnChangeToAR = new FsmEvent("AR"), OnChangeToNormal = new FsmEvent("NORMAL") });
                fsm.AddTransition("Drag", "AR", "AR");
                fsm.AddState("AR", new ARResetToNormal());
                fsm.AddTransition("AR", "FINISHED", "Done");
                fsm.AddState("Done");

                var canvas = new GameObject("StageList", typeof(RectTransform));
                canvas.AddComponent<CanvasGroup>();
                list = canvas.AddComponent<TutorialList>();
                list.StageIcons = new[] { new Sprite(), new Sprite() };
                list.ActiveTextColor = Color.yellow;
                Ar.Child(canvas.transform, "Icon").AddComponent<Image>();
                foreach (string name in new[] { "Rotate", "Drag" })
                {
                    GameObject button = Ar.Child(canvas.transform, name);
                    button.AddComponent<Button>();
                    var entry = button.AddComponent<TutorialListButton>();
                    entry.TutorialFsm = tutorial;
                    entry.Event = name.ToUpper();
                    Ar.Child(button.transform, "Passed").AddComponent<Image>();
                    Ar.Child(button.transform, "Label").AddComponent<Text>().color = Color.white;
                }
                // The scene's connector: the drag entry also sets the magnets' stage.
                canvas.transform.Find("Drag").GetComponent<Button>().onClick.AddListener(() => stages.SetStage(3));
            });
            Application.LoadLevel("TutorialScene");
            EngineHost.Step();
            Assert.True(TutorialTools.IsTutorialShowed);
            Assert.False(stages.SecondMagnet.gameObject.activeSelf);
            // The test moves the list's highlight itself; the FSM does not update the list.
            list.SetStage(0);

            EngineHost.SetAxis("Mouse X", 1f);
            EngineHost.SetAxis("Mouse Y", 0.5f);
            // Orbiting needs the right button held; five frames of Mouse X 1 and Mouse Y 0.5 pass
            // both thresholds.
            EngineHost.MouseDown(1);
            EngineHost.Run(5);
            EngineHost.MouseUp(1);
            EngineHost.SetAxis("Mouse X", 0f);
            EngineHost.SetAxis("Mouse Y", 0f);
            EngineHost.Step();
            Assert.Equal("Choose", tutorial.ActiveStateName);
            list.SetAsPassed(0);
            list.SetStage(1);

            GameObject dragEntry = list.transform.Find("Drag").gameObject;
            Ar.Click(dragEntry);
            Assert.Equal("Drag", tutorial.ActiveStateName);
            Assert.Equal(3, stages.CurrentStage);
            Assert.Equal(Color.yellow, dragEntry.GetComponentInChildren<Text>().color);
            Assert.False(list.IsAllPassed);
            // The list stays locked right after the click and unlocks within the next 130 frames.
            Assert.False(list.GetComponent<CanvasGroup>().interactable);
            EngineHost.Run(130);
            Assert.True(list.GetComponent<CanvasGroup>().interactable);
            Transform second = stages.SecondMagnet.transform;
            Assert.True(second.gameObject.activeSelf);
            // The second magnet is shown at its placed x of 3, not moved by the stage change.
            Assert.Equal(3f, second.localPosition.x);

            GameObject baseField = stages.BaseMagnet.transform.Find("Field").gameObject;
            Assert.False(baseField.activeSelf);
            EngineHost.Click(stages.BaseMagnet.gameObject);
            Assert.True(baseField.activeSelf);

            Camera cam = Camera.main;
            // Drags the second magnet from its own screen point to x = -5 over 20 steps; it pushes
            // the base magnet ahead of it past -6.5 and keeps them about 2 apart.
            EngineHost.Drag(second.gameObject, cam.WorldToScreenPoint(second.position), cam.WorldToScreenPoint(new Vector3(-5, 0, 0)), 20);
            EngineHost.Step();
            Assert.True(stages.BaseMagnet.transform.position.x < -6.5f);
            Assert.True(Vector3.Distance(second.position, stages.BaseMagnet.transform.position) >= 1.99f);
            Assert.True(stages.IsTriggered);
            list.SetAsPassed(1);
            Assert.True(list.IsAllPassed);

            // Switches AR on at once; the next frame makes the AR rig's camera the main one.
            stages.SetStage(5);
            Assert.True(CamManager.ARActive);
            EngineHost.Step();
            Assert.Equal("EVARCamera", Camera.main.name);
            // Gives the FSM time to hear the change, turn AR off again in the AR state and finish.
            EngineHost.Run(130);
            Assert.Equal("Done", tutorial.ActiveStateName);
            Assert.False(CamManager.ARActive);
            Assert.False(BaseSettings<ARSettings>.Instance.UseAR.Value);
        }
    }

    // Job 20: with the AR setting on, CamManager loads the marker-tracking rig; in a demo the detection zone hides the
    // marker's objects; once the tracker reports the marker in the middle of the view, the marker object moves there, the
    // zone (and its FSM action) see it and its objects are shown; when the marker is lost the object goes behind the camera.
    public class AugmentedRealityTests
    {
        [Fact]
        public void MarkerSeenInTheZoneShowsItsObjects()
        {
            EngineHost.Reset();
            Ar.Forget();
            EngineHost.AddWebCamDevice("USB Camera");
            EngineHost.RegisterScene("SplashScreenScene", () => { });
            EngineHost.RegisterScene("MainScene", () => { });
            MarkerObject marker = null;
            PlayMakerFSM logic = null;
            var seen = new FsmBool();
            var held = new FsmBool();
            EngineHost.RegisterScene("Demo 09.18", () =>
            {
                marker = new GameObject("Marker0").AddComponent<MarkerObject>();
                // Starts far from where the tracker will report it, so the later position check
                // shows it was moved.
                marker.transform.position = new Vector3(50, 0, 5);
                Ar.Child(marker.transform, "Model");
                logic = new GameObject("DemoFSM").AddComponent<PlayMakerFSM>();
                // OnDetect fires only while Wait is active; MarkerDetected stores the current
                // state of marker 0 in seen.
                logic.Fsm.AddState("Wait", new Assets.PRO3.Scripts.FsmActions.MarkerDetectionZoneAction { SEQUENCE = "1", OnDetect = new FsmEvent("DETECTED"), OnlyThisState = true },
                    new MarkerDetected { MarkerNum = 0, DelayEvent = 0f, trueEvent = new FsmEvent("SEEN"), falseEvent = new FsmEvent("LOST"), storeResult = seen });
                logic.Fsm.AddTransition("Wait", "DETECTED", "Demo");
                logic.Fsm.AddState("Demo", new MarkerDetected { MarkerNum = 0, DelayEvent = 0f, trueEvent = new FsmEvent("SEEN"), falseEvent = new FsmEvent("LOST"), storeResult = held });
            });
            try
            {
                GUIManager gui = GUIManager.Instance;
                EngineHost.Step();
                // Setting the AR setting to true makes CamManager load the marker-tracking rig on
                // the next frame.
                BaseSettings<ARSettings>.Instance.UseAR.Value = true;
                Assert.Equal(CamManager.ARSystemType.Torravo, CamManager.Instance.ARSystem);
                EngineHost.Step();
                Assert.Equal("EVARCamera", Camera.main.name);
                Assert.True(CamManager.ARInitialized);

                Application.LoadLevel("Demo 09.18");
                // Thirty frames let the detection zone hide the marker's model while no marker is
                // reported.
                EngineHost.Run(30);
                GameObject model = marker.transform.Find("Model").gameObject;
                Assert.False(model.activeSelf);
                Assert.Equal("Wait", logic.ActiveStateName);
                Assert.False(MarkerObjectsBehaviour.Event(0).Detected);

                // Reports marker 0 as seen 3 units straight ahead, which is the middle of the
                // view.
                ARWrapperHost.SetMarker(0, true, new Vector3(0, 0, 3), Quaternion.identity);
                EngineHost.Run(80);
                Assert.True(MarkerObjectsBehaviour.Event(0).Detected);
                Assert.True(Vector3.Distance(new Vector3(0, 0, 3), marker.transform.position) < 0.01f);
                Assert.True(model.activeSelf);
                Assert.Equal("Demo", logic.ActiveStateName);
                Assert.True(seen.Value);
                // Entered with the marker already seen, MarkerDetected stores that too.
                Assert.True(held.Value);

                // A loss counts once it has lasted 0.2 s of real time (the tracker's dropout filter).
                ARWrapperHost.SetMarker(0, false, Vector3.zero, Quaternion.identity);
                // Two frames take too little real time for the loss to count.
                EngineHost.Run(2);
                Assert.True(MarkerObjectsBehaviour.Event(0).Detected);
                // 250 ms is more than the 0.2 s filter, so the next frames mark the marker as
                // lost.
                System.Threading.Thread.Sleep(250);
                EngineHost.Run(3);
                Assert.False(MarkerObjectsBehaviour.Event(0).Detected);
                Assert.True(marker.transform.position.z < -9000f);
            }
            finally
            {
                // The AR setting outlives the test, so it is turned off even if an assert fails.
                BaseSettings<ARSettings>.Instance.UseAR.Value = false;
            }
        }

        // With AR on and no camera plugged in, the camera watch warns after its first check and its "Без камеры" button
        // leaves AR for the desktop rig; no new warning follows.
        [Fact]
        public void MissingCameraWarnsAndTheWarningLeavesAR()
        {
            EngineHost.Reset();
            Ar.Forget();
            try
            {
                GUIManager gui = GUIManager.Instance;
                new GameObject("CameraWatch").AddComponent<CameraAvailableHandler>();
                BaseSettings<ARSettings>.Instance.UseAR.Value = true;
                // After 60 frames the watch has not warned yet; by frame 130 it has checked and
                // warned once.
                EngineHost.Run(60);
                Assert.Empty(Object.FindObjectsOfType<InfoMessageBehaviour>());
                EngineHost.Run(70);
                Assert.False(CamManager.ARInitialized);
                InfoMessageBehaviour message = Object.FindObjectsOfType<InfoMessageBehaviour>().Single();
                // The second button in the warning's button container.
                GameObject noCamera = message.transform.Find("Back/ButtonsContainer/1").gameObject;
                Assert.Equal("Без камеры", noCamera.GetComponentInChildren<Text>().text);
                // 120 more frames must not stack a second warning.
                EngineHost.Run(120);
                Assert.Single(Object.FindObjectsOfType<InfoMessageBehaviour>());

                Ar.Click(noCamera);
                // Gives time to leave AR and load the desktop rig, whose camera is named
                // MainCamera.
                EngineHost.Run(150);
                Assert.False(CamManager.ARActive);
                Assert.Equal("MainCamera", Camera.main.name);
                Assert.Empty(Object.FindObjectsOfType<InfoMessageBehaviour>());
            }
            finally
            {
                BaseSettings<ARSettings>.Instance.UseAR.Value = false;
            }
        }
    }

    // Job 20: a two-finger pinch on the AR view scales the depth: spreading the fingers by a quarter of the screen's
    // diagonal zooms out by 0.25 (depth scale 1 / 1.25); lifting the fingers ends the pinch, and the next one starts afresh.
    public class GestureTests
    {
        /// <summary>
        /// Two moving touches on the same row, 50 and 50 + distance pixels from the left, so the
        /// distance between the fingers equals the argument; one step lets GestureHandler read
        /// them.
        /// </summary>
        static void Fingers(float distance)
        {
            EngineHost.SetTouches(new Touch { fingerId = 0, position = new Vector2(50, 300), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = new Vector2(50 + distance, 300), phase = TouchPhase.Moved });
            EngineHost.Step();
        }

        [Fact]
        public void PinchSetsTheDepthScale()
        {
            EngineHost.Reset();
            // Pinch distances are measured as fractions of this diagonal in pixels.
            float diagonal = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
            CamManager.DepthScale = 1f;
            try
            {
                new GameObject("Gestures").AddComponent<GestureHandler>();
                EngineHost.Step();
                // The first frame of a pinch only records its starting distance of 400, so the
                // scale stays 1.
                Fingers(400);
                Assert.Equal(1f, CamManager.DepthScale);
                // The fingers spread by 0.25 diagonals: zoom 0.25 and depth scale 1 / 1.25 = 0.8.
                Fingers(400 + diagonal / 4);
                Assert.Equal(0.8f, CamManager.DepthScale, 4);

                // No touches ends the pinch, so the next two-finger frame becomes a new starting
                // distance.
                EngineHost.SetTouches();
                EngineHost.Step();
                Fingers(diagonal);
                Assert.Equal(0.8f, CamManager.DepthScale, 4);
                // The fingers close by 0.75 diagonals, so the 0.25 zoom kept from the first pinch
                // falls to -0.5 and the depth scale is 1 / (1 - 0.5) = 2.
                Fingers(diagonal / 4);
                Assert.Equal(2f, CamManager.DepthScale, 4);
            }
            finally
            {
                EngineHost.SetTouches();
                // DepthScale is static on CamManager, so it is put back to 1 for later tests.
                CamManager.DepthScale = 1f;
            }
        }
    }
}
