// Stand-in for the Unity engine (UnityEngine), which can't be had here: MonoBehaviour (messages' state, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool isOn;

        public bool useGUILayout { get; set; } = true;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Brings Awake/OnEnable/OnDisable in line with enabled and the object's activity.
        internal void RefreshState()
        {
            if (destroyed || go == null || go.destroyed)
            {
                return;
            }
            bool activeNow = go.activeInHierarchy;
            if (activeNow && !awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake", null, false);
                if (destroyed || go == null)
                {
                    return;
                }
                activeNow = go.activeInHierarchy;
            }
            bool shouldBeOn = enabledFlag && activeNow;
            if (shouldBeOn && !isOn)
            {
                isOn = true;
                Messages.Call(this, "OnEnable", null, false);
            }
            else if (!shouldBeOn && isOn)
            {
                isOn = false;
                Messages.Call(this, "OnDisable", null, false);
            }
            if (!activeNow)
            {
                EngineHost.StopCoroutines(this, null);
            }
        }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return EngineHost.StartCoroutine(this, (IEnumerator)r, methodName);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineHost.StopCoroutines(this, c => c.Root == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            EngineHost.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            EngineHost.StopCoroutines(this, c => c.MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this, null);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineHost.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return EngineHost.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineHost.IsInvoking(this, methodName);
        }
    }

    // Finds and calls a script's messages by name, as the engine does.
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                cache[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                if (ms.Length > 0)
                {
                    found = ms.OrderBy(m => m.GetParameters().Length).First();
                    break;
                }
            }
            byName[name] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name)
        {
            return Find(mb.GetType(), name) != null;
        }

        // Calls the message if the script has it; returns whether it has it.
        internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object v = hasValue ? value : null;
                if (v == null && ps[0].ParameterType.IsValueType)
                {
                    v = Activator.CreateInstance(ps[0].ParameterType);
                }
                args = new[] { v };
            }
            try
            {
                IEnumerator e = m.Invoke(mb, args) as IEnumerator;
                if (e != null)
                {
                    EngineHost.StartCoroutine(mb, e, name);
                }
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
            catch (ArgumentException ex)
            {
                Debug.LogException(ex);
            }
            return true;
        }
    }
}
