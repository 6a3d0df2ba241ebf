using System.Linq;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// Lab 07.08 buoyancy: L0708_Floater pushes its rigidbody up with Archimedes' force on the physics step; the FSM's
// finished measure reaches the table.
public class BuoyancyLabTests
{
    static ArrowSetPosition MakeArrow(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        ArrowSetPosition arrow = go.AddComponent<ArrowSetPosition>();
        arrow.StartPos = new GameObject(name + "Start").transform;
        arrow.EndPos = new GameObject(name + "End").transform;
        arrow.EndPos.position = Vector3.up;
        go.SetActive(true);
        return arrow;
    }

    // Dropped into the water, the body settles where the buoyancy equals its weight:
    // depth = mass * ObjectHeight / (LiquidDensity * Volume) = 50 * 0.02 / 100 = 0.01 below the level.
    [Fact]
    public void DroppedBodyFloatsAtTheDepthWhereBuoyancyEqualsWeight()
    {
        EngineHost.Reset();
        Transform pool = new GameObject("Pool").transform;
        GameObject water = new GameObject("Water");
        water.transform.SetParent(pool, false);

        GameObject body = new GameObject("Body");
        body.SetActive(false);
        body.transform.SetParent(pool, false);
        body.transform.localPosition = new Vector3(0f, 0.05f, 0f);
        Rigidbody rb = body.AddComponent<Rigidbody>();
        rb.mass = 50f;
        rb.drag = 5f;
        L0708_Floater floater = body.AddComponent<L0708_Floater>();
        floater.WaterLevel = water;
        floater.GravityForce = MakeArrow("Gravity");
        floater.ArchimForce = MakeArrow("Archimedes");
        body.SetActive(true);

        EngineHost.Run(10, 0.02f);
        Assert.True(body.transform.localPosition.y < 0.05f);

        EngineHost.Run(300, 0.02f);
        Assert.Equal(-0.01f, body.transform.localPosition.y, 3);
        Assert.True(floater.ArchimForce.gameObject.activeSelf);
        Assert.Equal(0f, rb.velocity.magnitude, 2);

        // The FSM takes the chosen body from its controller into the aquarium and back: the finished measure fills
        // the table's next row (mass, weight, full Archimedes force), and clearing the measures empties it.
        var table = new GameObject("Table").AddComponent<L0708_Table>();
        var controller = new GameObject("Controller");
        controller.SetActive(false);
        body.transform.SetParent(controller.transform, false);
        controller.AddComponent<ObjectSwitcher>();
        controller.AddComponent<MarkerObject>();
        var scene = controller.AddComponent<L0708_SceneController>();
        scene.startPos = new GameObject("StartPos").transform;
        scene.aquarium = pool.gameObject;
        scene.mObjController = new GameObject("Marker").AddComponent<L0708_MarkerObjController>();
        scene.GoldGameObj = new GameObject("Gold").transform;
        controller.SetActive(true);
        var fsm = new GameObject("Logic").AddComponent<PlayMakerFSM>();
        fsm.Fsm.AddState("Start", new L0708_Controller { currentAction = L0708_Controller.Actions.Start });
        fsm.Fsm.AddState("Measuring");
        fsm.Fsm.AddState("Stop", new L0708_Controller { currentAction = L0708_Controller.Actions.Stop });
        fsm.Fsm.AddState("Clear", new L0708_Controller { currentAction = L0708_Controller.Actions.ClearCurrentMeasures });
        fsm.Fsm.AddTransition("Start", "FINISHED", "Measuring");
        fsm.Fsm.AddTransition("Measuring", "STOP", "Stop");
        fsm.Fsm.AddTransition("Stop", "FINISHED", "Measuring");
        fsm.Fsm.AddTransition("Measuring", "CLEAR", "Clear");
        EngineHost.Run(10, 0.02f);
        Assert.Same(pool, body.transform.parent);
        fsm.SendEvent("STOP");
        Assert.Same(controller.transform, body.transform.parent);
        var rows = (string[][])typeof(L0708_Table).GetField("output", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
        float[] row = rows[1].Skip(1).Take(3).Select(c => float.Parse(c.Substring(1))).ToArray();
        Assert.Equal(new[] { 50f, 490.5f, 981f }, row.Select(f => (float)System.Math.Round(f, 2)));
        Assert.Equal("^", rows[2][1]);
        fsm.SendEvent("CLEAR");
        Assert.Equal("^", rows[1][1]);
    }
}

// MouseDrag: while the left button is held, the object follows the point of the board under the mouse,
// found through the main camera's ray and a physics raycast.
public class MouseDragTests
{
    [Fact]
    public void HeldMouseMovesObjectToThePointUnderTheCursor()
    {
        EngineHost.Reset();
        GameObject camGo = new GameObject("Main Camera");
        camGo.tag = "MainCamera";
        Camera cam = camGo.AddComponent<Camera>();
        cam.fieldOfView = 60f;
        camGo.transform.position = new Vector3(0f, 0f, -10f);

        GameObject board = new GameObject("Board");
        board.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.1f);

        GameObject slider = new GameObject("Slider");
        slider.AddComponent<MouseDrag>();

        // A quarter of the screen height right of the centre: on the board's front face, 9.95 units
        // away, that is 0.5 * tan(30 deg) * 9.95 to the right.
        float w = Screen.width, h = Screen.height;
        EngineHost.SetMousePosition(new Vector3(w / 2f + h / 4f, h / 2f, 0f));
        EngineHost.Step();
        Assert.Equal(0f, slider.transform.localPosition.x, 4);

        EngineHost.MouseDown(0);
        EngineHost.Step();
        float expected = 0.5f * Mathf.Tan(30f * Mathf.Deg2Rad) * 9.95f;
        Assert.Equal(expected, slider.transform.localPosition.x, 3);
        Assert.Equal(0f, slider.transform.localPosition.y, 4);
    }
}
