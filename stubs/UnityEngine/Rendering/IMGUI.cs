// Stand-in for the Unity engine (UnityEngine), which can't be had here: the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIUtility, TextEditor), which draws nothing; the host presses a button by its text (EngineHost.Devices.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public partial class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public partial class GUISkin : Object
    {
    }

    public static partial class GUIUtility
    {
        // The clipboard: it holds what was copied to it.
        public static string systemCopyBuffer = "";
    }

    // The IMGUI text field editor: it keeps the caret index it is given.
    public partial class TextEditor
    {
        public int selectIndex;
    }

    public static partial class GUI
    {
        public static Color color = Color.white;

        public static bool Button(Rect position, string text)
        {
            return GuiPress.Take(text);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return GuiPress.Take(text);
        }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }

        // Nobody types here, so the text stays as it is.
        public static string TextField(Rect position, string text)
        {
            return text;
        }
    }

    public static partial class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Label(string text) { }
    }

    // The buttons drawn in the last OnGUI passes and the press the host asked for.
    internal static class GuiPress
    {
        static HashSet<string> drawn = new HashSet<string>();
        static HashSet<string> drawnBefore = new HashSet<string>();
        internal static string pending;

        // A frame's OnGUI pass comes between two AfterUpdate events.
        internal static void Listen()
        {
            EngineHost.AfterUpdate -= NewFrame;
            EngineHost.AfterUpdate += NewFrame;
        }

        static void NewFrame(float deltaTime)
        {
            drawnBefore = drawn;
            drawn = new HashSet<string>();
        }

        internal static bool WasDrawn(string text)
        {
            return drawn.Contains(text) || drawnBefore.Contains(text);
        }

        internal static bool Take(string text)
        {
            Listen();
            drawn.Add(text);
            if (pending != null && pending == text)
            {
                pending = null;
                return true;
            }
            return false;
        }
    }
}
