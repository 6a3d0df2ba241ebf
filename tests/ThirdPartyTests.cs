/*
 * Drives scene components through EngineHost's frame loop and checks what they have done after a
 * set number of frames. Each test calls EngineHost.Reset first, builds a small scene in code, runs
 * frames and asserts on transforms, particle positions or native tracker state. The rope, tube and
 * AR tests also change an input partway through and then check the component's next result.
 */
using System;
using System.Runtime.InteropServices;
using D0717;
using UnityEngine;
using Xunit;

// Job 44, demo 07.17: the coil lets its rope out over time; the rope's links lie evenly between its two ends.
public class RopeWithCoilTests
{
    [Fact]
    public void TheCoilLetsTheRopeOutAndItsLinksSpanTheEnds()
    {
        EngineHost.Reset();
        var start = new GameObject("Coil");
        var end = new GameObject("Load");
        end.transform.position = new Vector3(0, -4, 0);
        var rope = new GameObject("Rope").AddComponent<UltimateRope>();
        rope.RopeStart = start;
        // A single node of length 4 split into 8 links gives 2 links per unit of rope, which the
        // link counts below rely on.
        rope.RopeNodes.Add(new UltimateRope.RopeNode { goNode = end, fLength = 4, nNumLinks = 8 });
        rope.ExtensibleLength = 2;
        var logic = new GameObject("Logic").AddComponent<D0717RopeWithCoilLogic>();
        logic.Rope = rope;
        logic.RopeExtensionSpeed = 0.5f;

        EngineHost.Run(30);
        float extension = rope.m_fCurrentExtension;
        // Speed 0.5 over the first 30 frames should reach about 0.5; the range leaves room for
        // frame timing.
        Assert.InRange(extension, 0.45f, 0.55f);
        // The links grow with the rope let out (8 per 4 of rope), each centred on its share of the span.
        var links = rope.RopeNodes[0].linkJoints;
        // Worked: an extension of 0.5 gives ceil(8 × 4.5 / 4) = ceil(9) = 9 links, so link 0 sits
        // at -4 × 0.5 / 9 ≈ -0.222.
        int n = Mathf.CeilToInt(8 * (4 + extension) / 4);
        Assert.Equal(n, links.Length);
        Assert.Equal(-4f * 0.5f / n, links[0].transform.position.y, 3);
        Assert.Equal(-4f * (n - 0.5f) / n, links[n - 1].transform.position.y, 3);
        // Every link is expected to be a child of the rope's own transform, with no leftover
        // children from the shorter rope.
        Assert.Equal(n, rope.transform.childCount);

        EngineHost.Run(200);
        Assert.Equal(2f, rope.m_fCurrentExtension, 3);
        Assert.Equal(2f, logic.currentExtension, 3);
        // The extension stops at ExtensibleLength 2, so the count settles at 8 × (4 + 2) / 4 = 12.
        Assert.Equal(12, rope.RopeNodes[0].linkJoints.Length);
    }
}

// Job 46, particles: the lightning bolt shakes its points off the straight line with gradient noise that changes over time.
public class LightningBoltTests
{
    [Fact]
    public void TheBoltWanders()
    {
        EngineHost.Reset();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        var boltObject = new GameObject("Bolt");
        boltObject.AddComponent<ParticleEmitter>();
        var bolt = boltObject.AddComponent<LightningBoltEnergy>();
        bolt.target = target.transform;
        bolt.zigs = 20;
        bolt.speed = 3;
        bolt.r = Mathf.PI;

        // Two snapshots taken 20 frames apart, so the moved sum measures change over time and not
        // just the offset from the line.
        EngineHost.Run(20);
        var first = boltObject.GetComponent<ParticleEmitter>().particles;
        EngineHost.Run(20);
        var later = boltObject.GetComponent<ParticleEmitter>().particles;

        Assert.Equal(20, later.Length);
        Assert.Equal(Vector3.zero, later[0].position);
        float off = 0, moved = 0;
        for (int i = 1; i < 20; i++)
        {
            // The straight line from the origin to (10,0,0) over 20 points steps 0.5 in x per
            // index; the noise may shift each point by up to 1.
            Assert.InRange(later[i].position.x, i * 0.5f - 1f, i * 0.5f + 1f);
            Assert.True(Mathf.Abs(later[i].position.y) < 1f);
            off += Mathf.Abs(later[i].position.y) + Mathf.Abs(later[i].position.z);
            moved += Vector3.Distance(first[i].position, later[i].position);
        }
        Assert.True(off > 0.01f);
        Assert.True(moved > 0.01f);
    }
}

// Job 30, lab 07.10: the rope tube runs through the rope's points and thickens its cross segments as it starts.
public class RopeDoteTubeTests
{
    [Fact]
    public void TheTubeFollowsTheRopePoints()
    {
        EngineHost.Reset();
        var dots = new GameObject("Dots").AddComponent<Dotbind>();
        // Disabled so that Dotbind does not run its own updates; it only holds the targets that
        // RopeDote reads through the static RopeDote.obj.
        dots.enabled = false;
        dots.dotFinish = new GameObject("Finish");
        dots.lookAtPOsSnowmobile = new GameObject("Snowmobile");
        dots.lookAtPOsSnowmobile.transform.position = new Vector3(5, 1, 0);
        dots.lookAtPOsGrader = new GameObject("Grader");
        dots.lookAtPOsGrader.transform.position = new Vector3(3, 0, 0);
        RopeDote.obj = dots;

        var ropeObject = new GameObject("Rope");
        var tube = ropeObject.AddComponent<TubeRenderer>();
        // Vertex 0 follows start, vertex 1 follows center1 and vertex 3 follows the chosen target.
        tube.vertices = new[] { new TubeVertex(), new TubeVertex(), new TubeVertex(), new TubeVertex() };
        var rope = ropeObject.AddComponent<RopeDote>();
        rope.tubeRenderer = tube;
        rope.start = new GameObject("Start").transform;
        rope.center1 = new GameObject("C1").transform;
        rope.center2 = new GameObject("C2").transform;
        rope.center1.position = new Vector3(1, 2, 0);
        rope.center2.position = new Vector3(2, 2, 0);

        EngineHost.Run(10);
        Assert.Equal(35, tube.crossSegments);
        Assert.Equal(new Vector3(1, 2, 0), tube.vertices[1].point);
        // No target flag is set yet, so the last vertex stays at the origin.
        Assert.Equal(Vector3.zero, tube.vertices[3].point);

        dots.goSnowmobileBool = true;
        rope.start.position = new Vector3(-1, 0, 0);
        EngineHost.Run(100);
        Assert.Equal(new Vector3(-1, 0, 0), tube.vertices[0].point);
        Assert.Equal(new Vector3(5, 1, 0), tube.vertices[3].point);
        // Cross segments rise from 35 to 100 over the run once a target is chosen.
        Assert.Equal(100, tube.crossSegments);

        dots.goSnowmobileBool = false;
        dots.goGraderBool = true;
        // One step is enough for the end vertex to switch to the grader's position.
        EngineHost.Step();
        Assert.Equal(new Vector3(3, 0, 0), tube.vertices[3].point);
    }
}

// Job 20, AR: the native marker tracker loads, takes the markers and finds none until one is in view.
public class ARWrapperTests
{
    [Fact]
    public void NoMarkerIsSeenUntilOneIsInView()
    {
        EngineHost.Reset();
        // Native marker state is global, so it is released first to drop markers added by earlier
        // runs.
        EVARWrapperNative.Release();
        ARWrapperHost.SetMarker(0, false, Vector3.zero, Quaternion.identity);
        EVAugmentReality.MarkerDetector = EVAugmentReality.MarkerDetectorType.Aruco;
        byte[] marker = new byte[] { 1, 2, 3 };
        // Pinned so that the array's address stays fixed while the native call reads it; it is
        // freed right after the call.
        GCHandle pinned = GCHandle.Alloc(marker, GCHandleType.Pinned);
        EVARWrapperNative.AddArucoMarker(pinned.AddrOfPinnedObject(), marker.Length);
        pinned.Free();
        Assert.Equal(1, EVARWrapperNative.GetMarkersCount());

        var strategy = new EVAugmentReality.EVTrackableStrategy(0);
        bool? detected = null;
        Vector3 position = Vector3.zero;
        strategy.OnDetectedChanged += d => detected = d;
        strategy.OnPositionChanged += p => position = p;
        EngineHost.Run(10);
        // While the marker is out of view, no detection event fires, so detected stays null.
        Assert.Null(detected);
        Assert.False(EVARWrapperNative.IsBoardDetected(0));

        ARWrapperHost.SetMarker(0, true, new Vector3(0, 0, 2), Quaternion.identity);
        EngineHost.Run(2);
        Assert.True(detected);
        Assert.True(position.z > 0);

        EVAugmentReality.instance.Release();
        ARWrapperHost.SetMarker(0, false, Vector3.zero, Quaternion.identity);
        // Release clears the native marker list, so the count drops back to zero.
        Assert.Equal(0, EVARWrapperNative.GetMarkersCount());
    }
}
