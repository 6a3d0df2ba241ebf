using System.Linq;
using UnityEngine;
using Xunit;

// Job 29, the cube bodies of lab 07.08: the build moves every cube to its cell with DOTween and reports when all are there.
public class GenerateCubsBuildTests
{
    [Fact]
    public void BuildMovesTheCubesIntoTheBodyAndReportsCompletion()
    {
        EngineHost.Reset();
        var lab = new GameObject("Cubes").AddComponent<GenerateCubs>();
        int completions = 0;
        lab.buildComplete = () => completions++;
        Assert.True(lab.Generate());
        Transform first = lab.transform.GetChild(0);
        Assert.Equal(new Vector3(1, 0, -5), first.localPosition);

        Assert.True(lab.Build());
        EngineHost.Run(60);
        // One second of two, eased out (quadratic): three quarters of the way from (1,0,-5) to (0,0,-2).
        Assert.Equal(0.25f, first.localPosition.x, 2);
        Assert.Equal(-2.75f, first.localPosition.z, 2);
        Assert.Equal(0, completions);
        Assert.False(lab.Build());

        EngineHost.Run(61);
        Assert.Equal(1, completions);
        Assert.Equal(new Vector3(0, 0, -2), first.localPosition);
        var cells = Enumerable.Range(0, lab.transform.childCount).Select(i => lab.transform.GetChild(i).localPosition).ToList();
        Assert.Contains(new Vector3(0, -1, -1), cells);
        Assert.True(lab.Build());
    }
}

// Job 46, handles: a hovered handle pulses between its size and 1.3 times it until the mouse leaves.
public class DragVisualisationPulseTests
{
    [Fact]
    public void HoverPulsesTheScaleBackAndForthUntilTheMouseLeaves()
    {
        EngineHost.Reset();
        var handle = new GameObject("Handle");
        handle.AddComponent<DragVisualisation>();
        handle.SendMessage("OnMouseEnter");

        EngineHost.Run(18);
        Assert.Equal(1.3f, handle.transform.localScale.x, 2);
        EngineHost.Run(9);
        // Half way back on the yoyo, which runs the eased rise (quadratic out) in reverse: 0.75 of the rise.
        Assert.Equal(1.225f, handle.transform.localScale.y, 3);
        EngineHost.Run(9);
        Assert.Equal(1f, handle.transform.localScale.z, 2);
        EngineHost.Run(18);
        Assert.Equal(1.3f, handle.transform.localScale.x, 2);

        handle.SendMessage("OnMouseExit");
        EngineHost.Run(10);
        Assert.Equal(Vector3.one, handle.transform.localScale);
    }
}
