// Stand-in for the Unity engine (UnityEngine), which can't be had here: UnityAction and UnityEvent (listeners added, removed and invoked).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // A call set in a scene or prefab: the target's method by name, given the event's argument if it takes one.
    [Serializable]
    public partial class PersistentCall
    {
        public Object target;
        public string methodName;

        internal void Invoke(object[] args)
        {
            if (target == null)
            {
                return;
            }
            MethodInfo withArgs = null;
            MethodInfo withoutArgs = null;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    withoutArgs = m;
                }
                else if (ps.Length == args.Length && (args.Length == 0 || args[0] == null || ps[0].ParameterType.IsInstanceOfType(args[0])))
                {
                    withArgs = m;
                }
            }
            if (withArgs != null)
            {
                withArgs.Invoke(target, args);
            }
            else if (withoutArgs != null)
            {
                withoutArgs.Invoke(target, null);
            }
        }
    }

    [Serializable]
    public abstract partial class UnityEventBase
    {
        // Runtime listeners are not serialized, so a copy of the event doesn't carry them.
        [NonSerialized]
        readonly List<Delegate> listeners = new List<Delegate>();

        [SerializeField]
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected void AddDelegate(Delegate call)
        {
            listeners.Add(call);
        }

        protected void RemoveDelegate(Delegate call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // Runs the persistent calls and returns the runtime listeners to call: a copy, so a listener
        // may add or remove listeners while the event runs.
        protected Delegate[] InvokePersistent(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                call.Invoke(args);
            }
            return listeners.ToArray();
        }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveDelegate(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in InvokePersistent())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in InvokePersistent(arg0))
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
