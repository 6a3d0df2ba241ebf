using UnityEngine;
using Xunit;

// The rendering and media part of the Unity engine stand-in running the program's scripts.
public class RenderingTests
{
    // The electric motor lesson: its clips play in time; in the third stage a click plays the next
    // rotation only once the clip before it has finished.
    [Fact]
    public void MotorStagesWaitForTheirClips()
    {
        EngineHost.Reset();
        var motor = new GameObject("Motor");
        var anim = motor.AddComponent<Animation>();
        foreach (string clip in new[] { "idle", "Take 001", "rotate1", "rotate2" })
            anim.AddClip(new AnimationClip(), clip);
        var building = motor.AddComponent<ElecticMotorBuilding>();
        building.arrowsStorage = new GameObject("Arrows");
        new GameObject("Cone1").transform.SetParent(building.arrowsStorage.transform, false);
        building.magnetLines = new GameObject("Lines");
        EngineHost.Step();
        Assert.True(anim.IsPlaying("idle"));

        building.SetSecondStage();
        EngineHost.Run(180);
        Assert.True(anim.IsPlaying("Take 001"));
        Assert.True(building.magnetLines.activeSelf);

        building.SetThirdStage();
        EngineHost.Step();
        Assert.False(anim.isPlaying);

        EngineHost.Click(motor);
        Assert.True(anim.IsPlaying("rotate1"));
        EngineHost.Run(30);
        EngineHost.Click(motor);
        Assert.False(anim.IsPlaying("rotate2"));
        EngineHost.Run(31);
        Assert.False(anim.isPlaying);
        EngineHost.Click(motor);
        Assert.True(anim.IsPlaying("rotate2"));
    }
}
