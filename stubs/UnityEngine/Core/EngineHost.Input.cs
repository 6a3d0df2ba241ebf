// Stand-in for the Unity engine (UnityEngine), which can't be had here: the host's input controls and mouse messages.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        static GameObject mouseOver;
        static GameObject mousePressed;
        static bool suppressMouse;

        public static void KeyDown(KeyCode key)
        {
            if (Input.held.Add(key))
            {
                Input.down.Add(key);
            }
        }

        public static void KeyUp(KeyCode key)
        {
            if (Input.held.Remove(key))
            {
                Input.up.Add(key);
            }
        }

        // Types the characters into this frame's Input.inputString, as a keyboard does; the focused input takes them.
        public static void TypeText(string text)
        {
            Input.typed += text;
        }

        public static void MouseDown(int button)
        {
            KeyDown(KeyCode.Mouse0 + button);
        }

        public static void MouseUp(int button)
        {
            KeyUp(KeyCode.Mouse0 + button);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mouseDelta += position - Input.mouse;
            Input.mouse = position;
        }

        public static void Scroll(float delta)
        {
            Input.scroll += delta;
        }

        public static void SetAxis(string axis, float value)
        {
            Input.axes[axis] = value;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touchList = touches ?? new Touch[0];
        }

        static void Send(GameObject go, string message)
        {
            if (!Object.IsNull(go))
            {
                go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }

        static void Send(GameObject go, string message, object value)
        {
            if (!Object.IsNull(go))
            {
                go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        // A widget under NGUI's root (UIRoot, looked up by name: NGUI is the program's) gets NGUI's press and click,
        // a scene object the engine's mouse messages.
        public static void Click(GameObject go)
        {
            // Unity sends OnMouse messages only to the collider picked under the pointer, but
            // Click sends them straight to go, without moving the mouse or changing the button
            // state that Input reports.
            Type root = FindType("UIRoot");
            if (root != null && !Object.IsNull(go) && go.GetComponentInParent(root) != null)
            {
                Send(go, "OnPress", true);
                Send(go, "OnPress", false);
                Send(go, "OnClick");
            }
            else
            {
                Send(go, "OnMouseDown");
                Send(go, "OnMouseUp");
                Send(go, "OnMouseUpAsButton");
            }
        }

        // Presses on go at screenFrom, moves to screenTo in steps (one frame each) and lets go.
        public static void Drag(GameObject go, Vector3 screenFrom, Vector3 screenTo, int steps)
        {
            // Unlike Unity, which sends OnMouse messages only to what its raycast hits under the
            // pointer, every message here goes straight to go, whatever lies under the mouse.
            // Meanwhile, suppressMouse keeps ProcessMouse from picking and sending its own
            // messages during these steps.
            suppressMouse = true;
            try
            {
                SetMousePosition(screenFrom);
                MouseDown(0);
                Send(go, "OnMouseDown");
                Send(go, "OnPress", true);
                Step();
                Vector3 last = screenFrom;
                for (int i = 1; i <= steps; i++)
                {
                    Vector3 p = Vector3.Lerp(screenFrom, screenTo, (float)i / steps);
                    SetMousePosition(p);
                    Send(go, "OnMouseDrag");
                    Send(go, "OnDrag", new Vector2(p.x - last.x, p.y - last.y));
                    last = p;
                    Step();
                }
                MouseUp(0);
                Send(go, "OnMouseUp");
                Send(go, "OnPress", false);
                Step();
            }
            finally
            {
                suppressMouse = false;
            }
        }

        // OnMouse* messages from the real mouse input: a ray from the main camera through the mouse position.
        static void ProcessMouse()
        {
            // Unity picks through every camera and also hits 2D colliders, but here only
            // Camera.main and the 3D Physics.Raycast count.
            GameObject hit = PickUnderMouse();
            if (hit != mouseOver)
            {
                Send(mouseOver, "OnMouseExit");
                mouseOver = hit;
                Send(hit, "OnMouseEnter");
            }
            Send(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0))
            {
                mousePressed = hit;
                Send(hit, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0))
            {
                Send(mousePressed, "OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0) && mousePressed != null)
            {
                Send(mousePressed, "OnMouseUp");
                if (mousePressed == hit)
                {
                    Send(hit, "OnMouseUpAsButton");
                }
                mousePressed = null;
            }
        }

        // Looked up by name: Camera and Physics are the physics part's (Camera.main.ScreenPointToRay, Physics.Raycast).
        static GameObject PickUnderMouse()
        {
            Assembly a = typeof(EngineHost).Assembly;
            Type cameraType = a.GetType("UnityEngine.Camera");
            Type physicsType = a.GetType("UnityEngine.Physics");
            Type hitType = a.GetType("UnityEngine.RaycastHit");
            Type rayType = a.GetType("UnityEngine.Ray");
            if (cameraType == null || physicsType == null || hitType == null || rayType == null)
            {
                return null;
            }
            object cam = cameraType.GetProperty("main")?.GetValue(null);
            if (cam == null || Object.IsNull((Object)cam))
            {
                return null;
            }
            object ray = cameraType.GetMethod("ScreenPointToRay", new[] { typeof(Vector3) })?.Invoke(cam, new object[] { Input.mousePosition });
            MethodInfo cast = physicsType.GetMethod("Raycast", new[] { rayType, hitType.MakeByRefType() });
            if (ray == null || cast == null)
            {
                return null;
            }
            object[] args = { ray, null };
            if (!(bool)cast.Invoke(null, args))
            {
                return null;
            }
            Component collider = hitType.GetProperty("collider")?.GetValue(args[1]) as Component;
            return Object.IsNull(collider) ? null : collider.gameObject;
        }
    }
}
