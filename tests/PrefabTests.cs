using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The prefabs that the program loads by name from Resources, built by the code that loads them.
public class GuiPrefabTests
{
    // Forgets the GUI and camera rig that an earlier test built (GUIManager and CamManager keep them in statics).
    internal static void ForgetGui()
    {
        typeof(CamManager).GetField("arSystem", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, CamManager.ARSystemType.NotInit);
        typeof(CamManager).GetField("OnARSystemChange", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (Action)(() => { }));
        BaseSettings<Stereo3DSettings>.Instance = null;
        typeof(GUIManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GUIManager).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    // Runs the action with the console captured and returns what the engine logged.
    internal static string Logged(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    // Job 4: GUIManager.Instance builds the whole GUI from the "GUI" prefab, every listed component wired, and Reset reaches each Default.
    [Fact]
    public void GuiPrefabBuildsEveryComponentAndResets()
    {
        EngineHost.Reset();
        ForgetGui();
        GUIManager gui = null;
        string log = Logged(() =>
        {
            gui = GUIManager.Instance;
            EngineHost.Run(3);
            gui.Dialog.SetParams(new Dialog.Param { visible = true, content = "x" });
            gui.MeasureButton.SetVisible(true);
            gui.Header.SetVisible(true);
            gui.Reset();
            EngineHost.Run(2);
        });

        Assert.NotNull(gui);
        Assert.Equal("GUI", gui.name);
        foreach (FieldInfo f in typeof(GUIManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
            {
                Assert.True(f.GetValue(gui) as UnityEngine.Object != null, f.Name + " is not wired");
            }
        }
        Assert.Same(gui.GetComponent<KeyHandler>(), gui.KeyHandler);
        // The "MainCamera" rig that CamManager loads carries Stereo3D and, through CreateTable, orbits the "CylTable".
        Assert.NotNull(Stereo3D.Instance);
        Assert.Equal("CylTableRoot(Clone)", Camera.main.GetComponent<MouseOrbitWithWheelZoom>().Target.name);
        Assert.False(gui.Dialog.IsVisible());
        Assert.Equal(string.Empty, gui.Dialog.contentLabel.text);
        Assert.False(gui.MeasureButton.IsVisible());
        Assert.Equal("ИЗМЕРИТЬ", gui.MeasureButton.GetText());
        Assert.False(gui.Header.IsVisible());
        // The one error left is VideoSettings' webcam choice, which has no device to pick on this machine.
        log = log.Replace("Error: Not in range value:  Type: System.String", "");
        Assert.False(log.Contains("Error:") || log.Contains("Exception:") || log.Contains("Prefab"), log);
    }
}

// Job 11: the GUI widgets that load their parts from GUIPrefabs and the uGUI InfoMessage prefab.
public class WidgetPrefabTests
{
    // Dialog.SetParams builds one "GUIPrefabs/DialogButton" per button, labelled, whose click runs its action.
    [Fact]
    public void DialogBuildsItsButtonsFromThePrefab()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        Dialog dialog = GUIManager.Instance.Dialog;
        int clicks = 0;
        dialog.SetParams(new Dialog.Param
        {
            visible = true,
            buttons = new System.Collections.Generic.List<Dialog.Button>
            {
                new Dialog.Button { name = "Да", click = () => clicks++ },
                new Dialog.Button { name = "Нет", click = () => { } }
            }
        });
        EngineHost.Step();

        ClickOnObject[] buttons = dialog.buttonsContainer.GetComponentsInChildren<ClickOnObject>();
        Assert.Equal(2, buttons.Length);
        Assert.Equal("Да", buttons[0].GetComponentInChildren<UILabel>().text);
        buttons[0].SendMessage("OnPress", false);
        Assert.Equal(1, clicks);
    }

    // HelpDialog fills its list with "GUIPrefabs/HelpWidgets/KeyHelpWidget" items from the common hints XML once the help button shows.
    [Fact]
    public void HelpDialogAddsAKeyHelpWidgetPerHint()
    {
        EngineHost.Reset();
        GuiPrefabTests.ForgetGui();
        GUIManager gui = GUIManager.Instance;
        gui.HelpButtonObject.Visible = true;
        EngineHost.Step();

        KeyHelpWidget[] widgets = gui.HelpDialog.GetComponentsInChildren<KeyHelpWidget>(true);
        Assert.NotEmpty(widgets);
        Assert.All(widgets, w => Assert.NotEqual(string.Empty, w.KeyNameLabel.text));
    }

    // InfoMessageTool shows the uGUI "InfoMessage" prefab with the text set on its Message.
    [Fact]
    public void InfoMessageToolShowsThePrefab()
    {
        EngineHost.Reset();
        IXDETO.ThreeGenUI.InfoMessageBehaviour message = IXDETO.ThreeGenUI.InfoMessageTool.ShowSimpleInfoMessage("Привет", 1f);
        Assert.Equal("Привет", message.transform.Find("Back/FirstLine/Message").GetComponent<UnityEngine.UI.Text>().text);
    }
}
