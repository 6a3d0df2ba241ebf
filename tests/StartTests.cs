/*
 * Starts the whole program once per test through Start.Run in the constructor, keeping its log and
 * the servers it returns. The tests then check start-up, key activation, session upload on quit
 * and the update check. Each test gets a fresh persistent data folder named with a new GUID.
 * Dispose stops the servers and resets the engine so the next test starts from scratch.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 4, 5, 17 and 18: the start, the activation, the session upload and the update check, each against the
// server stand-ins on loopback, as the README's start command runs them.
public class StartTests : IDisposable
{
    readonly IDisposable servers;
    readonly string log;

    public StartTests()
    {
        EngineHost.Reset();
        // Forgets any GUI built by an earlier test so that Start.Run builds it again.
        GuiPrefabTests.ForgetGui();
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "ixdeto-start-" + Guid.NewGuid().ToString("N"));
        IDisposable started = null;
        // The lambda assigns started while the log is being captured, so the servers are read from
        // it afterwards.
        log = GuiPrefabTests.Logged(() => started = Start.Run(10));
        servers = started;
    }

    public void Dispose()
    {
        servers.Dispose();
        EngineHost.Reset();
        // Points persistent data back to a shared temp folder.
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "ixdeto-persistent");
    }

    [Fact]
    public void TheProgramStartsBehindTheActivationCheck()
    {
        Assert.Contains("Scene loaded: SplashScreenScene", log);
        Assert.Contains("GUI built: 28 components; settings loaded: language RUS", log);
        Assert.Contains("Activation check: refused", log);
        Assert.Equal("MainScene", Application.loadedLevelName);
        // The main scene's FSM is left waiting in the key window state.
        Assert.Equal("KeyWindow", GameObject.Find("MainScene").GetComponent<PlayMakerFSM>().ActiveStateName);
        Assert.True(GUIManager.Instance.KeyActivator.Visible);
        Assert.False(KeyActivatorUtils.IsActivated);
    }

    [Fact]
    public void AWellFormedKeyIsRefusedByTheActivationServerAndMarkedFailed()
    {
        var activator = GUIManager.Instance.KeyActivator;
        // Typed a letter a frame: each fourth letter fills a field and moves the focus to the next one.
        EngineHost.Click(activator.KeyInputs[0].gameObject);
        foreach (char letter in "M3K8Z2Q7W9E4R5T1Y6U0")
        {
            EngineHost.TypeText(letter.ToString());
            EngineHost.Step();
        }
        activator.NameInput.value = "Ученик";
        activator.EmailInput.value = "pupil@school.test";
        EngineHost.Click(activator.OkButton.gameObject);
        // Three frames give the OK click time to reach the activation server and come back
        // refused.
        EngineHost.Run(3);

        Assert.Equal("M3K8-Z2Q7-W9E4-R5T1-Y6U0", KeyActivatorUtils.Key);
        Assert.Equal("Ключ не прошел активацию", activator.MessageLabel.text);
        Assert.True(KeyActivatorUtils.KeyIsFailure(KeyActivatorUtils.Key));
        Assert.False(KeyActivatorUtils.IsActivated);
        Assert.True(activator.Visible);
    }

    [Fact]
    public void SessionsAreUploadedOnQuitAndDeletedWhenTheServerTakesThem()
    {
        var sessions = Path.Combine(EngineHost.PersistentDataPath, "Sessions");
        Directory.CreateDirectory(sessions);
        // A session file left from before the quit must be uploaded too.
        File.WriteAllText(Path.Combine(sessions, "earlier.json"), "{}");

        Application.Quit();

        // After the quit the Sessions folder is empty, and ServerSessions holds two JSON files,
        // one of them the earlier session.
        Assert.Empty(Directory.GetFiles(sessions));
        var kept = Directory.GetFiles(Path.Combine(EngineHost.PersistentDataPath, "ServerSessions"), "*.json", SearchOption.AllDirectories);
        Assert.Equal(2, kept.Length);
        Assert.Contains(kept, f => Path.GetFileName(f) == "earlier.json");
    }

    [Fact]
    public void TheUpdateCheckReadsTheServedVersion()
    {
        new GameObject("Updates").AddComponent<IXDETO.UpdateChecker>();
        string checkLog = GuiPrefabTests.Logged(() => EngineHost.Run(3));
        Assert.DoesNotContain("Error", checkLog);

        // With the server address set to port 1, nothing answers, so the second check logs an
        // error.
        EngineHost.WebServerUrl = "http://127.0.0.1:1";
        new GameObject("Updates").AddComponent<IXDETO.UpdateChecker>();
        checkLog = GuiPrefabTests.Logged(() => EngineHost.Run(3));
        Assert.Contains("Error", checkLog);
    }
}
