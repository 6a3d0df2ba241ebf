/*
 * Exercises a number of the project's classes, each in its own test class: key input, formula
 * parsing, string loading, singletons, licence key storage and circuit solving. Most tests reset
 * EngineHost first and build only the objects they need. Tests that change shared state, such as
 * the resources path or PlayerPrefs, restore or clear it before they return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CircuitLib;
using UnityEngine;
using Xunit;

// KeyHandler raises the labs' key events from the keys pressed on the loop.
public class KeyHandlerTests
{
    [Fact]
    public void ArrowTabAndHotKeysRaiseEventsUntilAllHotKeysAreOff()
    {
        EngineHost.Reset();
        var handler = new GameObject("GUI").AddComponent<KeyHandler>();
        int leftHeld = 0, leftUp = 0, tabUp = 0, fillTable = 0;
        bool paused = false;
        handler.LeftArrowKey += () => leftHeld++;
        handler.LeftArrowKeyUp += () => leftUp++;
        handler.TabKeyUp += () => tabUp++;
        handler.PauseKeyUp += p => paused = p;
        handler.OnCTRLShiftAltF += () => fillTable++;

        // LeftArrowKey fires on each frame the key is held, three here, and LeftArrowKeyUp fires
        // once on release.
        EngineHost.KeyDown(KeyCode.LeftArrow);
        EngineHost.Run(3);
        EngineHost.KeyUp(KeyCode.LeftArrow);
        EngineHost.Step();
        Assert.Equal(3, leftHeld);
        Assert.Equal(1, leftUp);

        // PauseKeyUp passes a flag; after one press and release it is true.
        EngineHost.KeyDown(KeyCode.Pause);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Pause);
        EngineHost.Step();
        Assert.True(paused);

        // All four keys held down in one frame raise the fill-table hot key once.
        EngineHost.KeyDown(KeyCode.LeftControl);
        EngineHost.KeyDown(KeyCode.LeftShift);
        EngineHost.KeyDown(KeyCode.LeftAlt);
        EngineHost.KeyDown(KeyCode.F);
        EngineHost.Step();
        Assert.Equal(1, fillTable);

        // With every hot key disabled, a Tab press and release raises no TabKeyUp.
        handler.DisableHotKeys = KeyHandler.DisableHotKey.ALL;
        EngineHost.KeyDown(KeyCode.Tab);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Tab);
        EngineHost.Step();
        Assert.Equal(0, tabUp);
    }
}

// The table cells' formula parser, on a formula as TableComponentParent hands it over
// (cell values substituted in the current culture's "F" form, negatives as "(0-x)").
public class MathParserTests
{
    [Fact]
    public void CalculatesASubstitutedCellFormula()
    {
        var parser = new MathFunctions.MathParser();
        // The formula mixes comma and dot separators; the expected (0-2.5)*(1+3)/4 = -2.5 treats
        // both as decimal points.
        Assert.Equal(-2.5m, parser.Calculate("(0-2,50)*(1.00+3.00)/4,00"));
        // Precedence: 2*3 is taken first, then 1+6 = 7. Next, a minus before a group: -(3)*3 = -9.
        Assert.Equal(7m, parser.Calculate("1 + 2 * 3"));
        Assert.Equal(-9m, parser.Calculate("-(1+2)*3"));
        // Two operators in a row are rejected with FormatException.
        Assert.Throws<FormatException>(() => parser.Calculate("2+*3"));
    }
}

// XmlParser reads the localisation strings that StringInitializator loads from Resources.
public class StringsXmlTests
{
    [Fact]
    public void StringInitializatorReadsTheStringsXml()
    {
        EngineHost.Reset();
        string oldPath = EngineHost.ResourcesPath;
        // A temporary folder serves as Resources, with the strings file at the localisation path
        // under it.
        string dir = Path.Combine(Path.GetTempPath(), "ixdeto-M-resources");
        Directory.CreateDirectory(Path.Combine(dir, "XML/Localization/RUSSIAN"));
        File.WriteAllText(Path.Combine(dir, "XML/Localization/RUSSIAN/STRINGS.xml"),
            "<Strings><String><Id>MEASURE</Id><Value>Измерить</Value></String>" +
            "<String><Id>START</Id><Value>Старт</Value></String></Strings>");
        EngineHost.ResourcesPath = dir;
        // The finally block puts the old resources path back and resets, so later tests see the
        // usual resources.
        try
        {
            var strings = MonoSingleton<StringInitializator>.instance;
            Assert.Equal("Измерить", strings.GetStringById("MEASURE").Value);
            // Keys come back in file order; an unknown id gives null rather than throwing.
            Assert.Equal(new[] { "MEASURE", "START" }, strings.GetStringsKeys());
            Assert.Null(strings.GetStringById("NONE"));
        }
        finally
        {
            EngineHost.ResourcesPath = oldPath;
            EngineHost.Reset();
        }
    }
}

// MonoSingleton keeps one instance and runs Init once; CallbackDelegates, a project
// singleton, passes the loop's LateUpdate and level loads on as events.
public class MonoSingletonTests
{
    [Fact]
    public void OneInstanceInitOnceAndEngineMessagesBecomeEvents()
    {
        EngineHost.Reset();
        // The scene is registered so LoadScene below can load it by name.
        EngineHost.RegisterScene("Next", () => { });
        var delegates = CallbackDelegates.instance;
        Assert.Same(delegates, MonoSingleton<CallbackDelegates>.instance);
        // Getting the instance through either type creates only one object.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CallbackDelegates>());

        int lateUpdates = 0, singleCalls = 0, levelsLoaded = 0;
        delegates.LateUpgateEvent += () => lateUpdates++;
        delegates.LateUpdateSingleCallEvent += () => singleCalls++;
        delegates.LevelWasLoadedEvent += () => levelsLoaded++;
        // Over two frames the LateUpdate event fires twice, but the single-call event fires only
        // once.
        EngineHost.Run(2);
        Assert.Equal(2, lateUpdates);
        Assert.Equal(1, singleCalls);

        // Init kept it across the load, so it hears the level-loaded message.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Next");
        EngineHost.Step();
        Assert.Equal(1, levelsLoaded);
        Assert.Same(delegates, CallbackDelegates.instance);
    }
}

// The licence store refuses until the activation server has accepted a key.
public class KeyActivatorUtilsTests
{
    [Fact]
    public void AStoredKeyOfTheRightFormIsNotAnActivation()
    {
        EngineHost.Reset();
        // Clearing PlayerPrefs first keeps stored keys from earlier tests out; they are cleared
        // again at the end.
        PlayerPrefs.DeleteAll();
        var utils = new KeyActivatorUtils();
        Assert.False(KeyActivatorUtils.IsActivated);

        // Only five dash-separated groups of four characters pass; three groups, or a
        // five-character last group, fail.
        Assert.False(utils.IsKeyValid("ABCD-EFGH-1234"));
        Assert.False(utils.IsKeyValid("ABCD-EFGH-1234-5678-90XYZ"));
        Assert.True(utils.IsKeyValid("ABCD-EFGH-1234-5678-90XY"));
        KeyActivatorUtils.Key = "ABCD-EFGH-1234-5678-90XY";
        KeyActivatorUtils.UserName = "Ivan";
        // Storing a well-formed key and a user name does not make IsActivated true, and neither
        // does marking the key failed.
        Assert.False(KeyActivatorUtils.IsActivated);

        KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, true);
        Assert.True(KeyActivatorUtils.KeyIsFailure(KeyActivatorUtils.Key));
        Assert.False(KeyActivatorUtils.IsActivated);
        PlayerPrefs.DeleteAll();
    }
}

// The circuit check, through CircuitLIbrary.Utils.
public class CircuitCheckTests
{
    [Fact]
    public void BatteryLampLoopReducesToOneLoopAndGetsItsValues()
    {
        EngineHost.Reset();
        var battery = new Battery(0, 6, 0) { Name = "B" };
        var lamp = new Lamp(3, 12) { Name = "L" };
        // The battery terminals are given polarity before the two connections close the loop
        // through the lamp.
        battery.A.Status = Element.Cleat.CleatStatus.POSITIVE;
        battery.B.Status = Element.Cleat.CleatStatus.NEGATIVE;
        var connector = new Connector();
        var conns = new List<Connection>
        {
            connector.Connect(battery, battery.A, lamp, lamp.A),
            connector.Connect(lamp, lamp.B, battery, battery.B)
        };

        string message;
        // Calculate must succeed before CalculateParams fills in the lamp's amperage and voltage.
        Assert.Equal(Test.CalculateResult.SUCCESS, Test.Calculate(conns, out message));
        Test.CalculateParams(conns);
        Assert.Equal(2, lamp.Amperage, 3);
        Assert.Equal(6, lamp.Voltage, 3);

        var open = new List<Connection> { connector.Connect(battery, battery.A, lamp, lamp.A) };
        // A single connection leaves the loop open, so the check does not succeed.
        Assert.NotEqual(Test.CalculateResult.SUCCESS, Test.Calculate(open, out message));
    }
}
