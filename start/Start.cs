// The start: does the host's part of the engine (Unity would load the first scene itself) and no more.
using System;
using System.IO;
using System.Linq;
using Assets.PRO3.Scripts.FsmActions;
using HutongGames.PlayMaker;
using UnityEngine;

public static class Start
{
    /// <summary>Start [frames] [persistent-data folder]: runs until Application.Quit, or for the given frames.</summary>
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
        if (args.Length > 1)
        {
            EngineHost.PersistentDataPath = args[1];
        }
        using (var servers = Run(frames))
        {
        }
        return 0;
    }

    /// <summary>
    /// Starts the server stand-ins on loopback, points the engine's web requests at them, loads the splash scene
    /// and runs the loop. Returns the running servers.
    /// </summary>
    public static IDisposable Run(int frames)
    {
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        var servers = StandInServers.Start(Path.Combine(EngineHost.DataPath, "../stubs/Servers/updates"), EngineHost.StreamingAssetsPath,
            Path.Combine(EngineHost.PersistentDataPath, "ServerSessions"));
        EngineHost.WebServerUrl = servers.Urls.First();

        // The splash scene: its InitGUIPrefab creates the GUI, then it loads MainScene.
        EngineHost.RegisterScene("SplashScreenScene", () =>
        {
            var splash = new GameObject("Splash");
            splash.AddComponent<InitGUIPrefab>();
            var fsm = splash.AddComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Splash");
            fsm.AddState("Load", new LoaderActions { SEQUENCE = "0", SceneToLoad = "MainScene" });
            fsm.AddTransition("Splash", "FINISHED", "Load");
        });

        // The main scene: its first state checks the activation; with none, the key window is what shows.
        EngineHost.RegisterScene("MainScene", () =>
        {
            var main = new GameObject("MainScene");
            var checker = main.AddComponent<ActivationChecker>();
            var fsm = main.AddComponent<PlayMakerFSM>().Fsm;
            fsm.AddState("Check", new KeyActivatorActions
            {
                ActivationChecker = checker,
                SuccessEvent = new FsmEvent("ACTIVATED"),
                FailureEvent = new FsmEvent("NOT_ACTIVATED")
            });
            fsm.AddState("Menu", new MainMenuActions { SEQUENCE = "0", visible = true });
            fsm.AddState("KeyWindow");
            fsm.AddTransition("Check", "ACTIVATED", "Menu");
            fsm.AddTransition("Check", "NOT_ACTIVATED", "KeyWindow");
            checker.OnCheck += (activated, message) => Debug.Log("Activation check: " + (activated ? "passed" : "refused, the key window shows"));
        });

        Application.LoadLevel("SplashScreenScene");
        string level = null;
        for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Step();
            if (level != Application.loadedLevelName)
            {
                level = Application.loadedLevelName;
                Debug.Log("Scene loaded: " + level);
            }
            if (i == 0)
            {
                Debug.Log("GUI built: " + GUIManager.Instance.AllComponents.Count + " components; settings loaded: language "
                    + BaseSettings<InterfaceSettings>.Instance.Language.Value);
            }
        }
        return servers;
    }
}
