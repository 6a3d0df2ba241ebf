using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The Unity engine stand-in's loop running the program's own scripts.
public class UnityEngineLoopTests
{
    static Slider MakeSlider(GameObject induction)
    {
        GameObject go = new GameObject("Slider");
        Slider slider = go.AddComponent<Slider>();
        slider.min = new GameObject("Min").transform;
        slider.max = new GameObject("Max").transform;
        slider.slideObject = new GameObject("Handle").transform;
        slider.min.SetParent(go.transform, false);
        slider.max.SetParent(go.transform, false);
        slider.slideObject.SetParent(go.transform, false);
        slider.min.localPosition = new Vector3(-0.5f, 0, 0);
        slider.max.localPosition = new Vector3(0.5f, 0, 0);
        slider.minf = 0;
        slider.maxf = 10;
        if (induction != null)
        {
            go.AddComponent<D11InductionCurrent>().InductionGO = induction;
        }
        return slider;
    }

    // Demo 11: moving the slider shows the induction current, which hides 0.5 s after the last change.
    [Fact]
    public void SliderChangeShowsInductionCurrentForHalfASecond()
    {
        EngineHost.Reset();
        GameObject induction = new GameObject("Induction");
        induction.SetActive(false);
        Slider slider = MakeSlider(induction);

        EngineHost.Step(0.1f);
        Assert.False(induction.activeSelf);

        slider.SetValue(5);
        Assert.True(induction.activeSelf);
        Assert.Equal(0f, slider.slideObject.localPosition.x, 3);
        EngineHost.Run(3, 0.1f);
        slider.SetValue(7);
        EngineHost.Run(4, 0.1f);
        Assert.True(induction.activeSelf);
        EngineHost.Run(2, 0.1f);
        Assert.False(induction.activeSelf);
    }

    // An electron of the playground's current animation reports and removes itself after 2 s.
    [Fact]
    public void ElectronDiesAfterTwoSeconds()
    {
        EngineHost.Reset();
        GameObject electron = new GameObject("Electron");
        List<GameObject> died = new List<GameObject>();
        PlaygroundConnectionAnimatorItem item = electron.AddComponent<PlaygroundConnectionAnimatorItem>();
        item.OnDie = died.Add;

        EngineHost.Run(19, 0.1f);
        Assert.True(electron != null);
        EngineHost.Run(2, 0.1f);
        Assert.Single(died);
        Assert.True(electron == null);
        Assert.True(item == null);
    }

    // A copied slider drives its own handle: Instantiate points the copy's fields at the copy's children.
    [Fact]
    public void InstantiatedSliderMovesItsOwnHandle()
    {
        EngineHost.Reset();
        Slider original = MakeSlider(null);
        Slider copy = Object.Instantiate(original);

        copy.SetValue(10);
        Assert.Equal(copy.transform, copy.slideObject.parent);
        Assert.Equal(0.5f, copy.slideObject.localPosition.x, 3);
        Assert.Equal(0f, original.slideObject.localPosition.x, 3);
    }
}
