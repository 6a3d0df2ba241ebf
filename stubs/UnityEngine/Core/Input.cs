// Stand-in for the Unity engine (UnityEngine), which can't be had here: Input, fed by the host's controls (EngineHost.KeyDown, MouseDown, ...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mouse;
        internal static Vector3 mouseDelta;
        internal static float scroll;
        internal static Touch[] touchList = new Touch[0];
        internal static string typed = "";

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        /// <summary>
        /// Fixed at true here, whereas Unity reports whether a mouse is actually present.
        /// </summary>
        public static bool mousePresent { get { return true; } }
        /// <summary>
        /// Fixed at false here, whereas Unity reports whether the device supports touch.
        /// </summary>
        public static bool touchSupported { get { return false; } }
        public static bool compensateSensors { get; set; }
        public static IMECompositionMode imeCompositionMode { get; set; }
        /// <summary>
        /// Always empty here, while Unity gives the text an input method editor is composing.
        /// </summary>
        public static string compositionString { get { return ""; } }

        internal static void ResetState()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            axes.Clear();
            mouse = Vector3.zero;
            mouseDelta = Vector3.zero;
            scroll = 0f;
            touchList = new Touch[0];
            typed = "";
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDelta = Vector3.zero;
            scroll = 0f;
            typed = "";
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// A name KeyOf cannot resolve becomes KeyCode.None, so these give false instead of the
        /// ArgumentException Unity throws for an unknown key name.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(KeyOf(name)); }
        public static bool GetKeyDown(string name) { return down.Contains(KeyOf(name)); }
        public static bool GetKeyUp(string name) { return up.Contains(KeyOf(name)); }

        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static string inputString { get { return typed; } }
        public static Vector3 mousePosition { get { return mouse; } }
        public static Vector2 mouseScrollDelta { get { return new Vector2(0f, scroll); } }

        /// <summary>
        /// Buttons come from the fixed table in ButtonKeys, not from project input settings, and an
        /// unknown button gives false where Unity throws.
        /// </summary>
        public static bool GetButton(string buttonName) { return ButtonKeys(buttonName).Any(held.Contains); }
        public static bool GetButtonDown(string buttonName) { return ButtonKeys(buttonName).Any(down.Contains); }
        public static bool GetButtonUp(string buttonName) { return ButtonKeys(buttonName).Any(up.Contains); }

        static KeyCode[] ButtonKeys(string buttonName)
        {
            switch (buttonName)
            {
                case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
                case "Fire2": return new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
                case "Fire3": return new[] { KeyCode.Mouse2, KeyCode.LeftShift };
                case "Jump": return new[] { KeyCode.Space };
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space };
                case "Cancel": return new[] { KeyCode.Escape };
                default: return new KeyCode[0];
            }
        }

        public static float GetAxis(string axisName)
        {
            // No smoothing is applied, so this equals GetAxisRaw, whereas Unity smooths GetAxis by
            // the axis's sensitivity and gravity and throws for an unknown axis, which gives 0
            // here.
            return GetAxisRaw(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v))
            {
                return v;
            }
            switch (axisName)
            {
                case "Mouse X": return mouseDelta.x * 0.1f;
                case "Mouse Y": return mouseDelta.y * 0.1f;
                case "Mouse ScrollWheel": return scroll;
                case "Horizontal": return Pair(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Pair(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
                default: return 0f;
            }
        }

        static float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
        {
            float v = 0f;
            if (held.Contains(plus) || held.Contains(plus2))
            {
                v += 1f;
            }
            if (held.Contains(minus) || held.Contains(minus2))
            {
                v -= 1f;
            }
            return v;
        }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static void ResetInputAxes()
        {
            held.Clear();
            axes.Clear();
        }

        // Key names as the engine spells them ("a", "space", "left shift", "up", "[1]", "f1", "mouse 0").
        internal static KeyCode KeyOf(string name)
        {
            string n = name.ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z')
            {
                return KeyCode.A + (n[0] - 'a');
            }
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9')
            {
                return KeyCode.Alpha0 + (n[0] - '0');
            }
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1]))
            {
                return KeyCode.Keypad0 + (n[1] - '0');
            }
            if (n.StartsWith("mouse "))
            {
                return KeyCode.Mouse0 + int.Parse(n.Substring(6));
            }
            if (n.Length > 1 && n[0] == 'f' && char.IsDigit(n[1]))
            {
                return KeyCode.F1 + int.Parse(n.Substring(1)) - 1;
            }
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "escape": return KeyCode.Escape;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "delete": return KeyCode.Delete;
                case "insert": return KeyCode.Insert;
                case "home": return KeyCode.Home;
                case "end": return KeyCode.End;
                case "page up": return KeyCode.PageUp;
                case "page down": return KeyCode.PageDown;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
                case "left cmd": return KeyCode.LeftCommand;
                case "right cmd": return KeyCode.RightCommand;
                case "-": return KeyCode.Minus;
                case "=": return KeyCode.Equals;
                case "+": return KeyCode.Plus;
                case ",": return KeyCode.Comma;
                case ".": return KeyCode.Period;
                case "/": return KeyCode.Slash;
                case "[+]": return KeyCode.KeypadPlus;
                case "[-]": return KeyCode.KeypadMinus;
                default:
                    KeyCode k;
                    return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
            }
        }
    }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public TouchType type { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum TouchType
    {
        Direct = 0,
        Indirect = 1,
        Stylus = 2
    }

    public enum IMECompositionMode
    {
        Auto = 0,
        On = 1,
        Off = 2
    }
}
