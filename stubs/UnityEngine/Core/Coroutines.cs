// Stand-in for the Unity engine (UnityEngine), which can't be had here: coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed partial class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            until = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < until; }
        }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Until }

        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;
        internal Wait Kind;
        internal float ResumeTime;
        internal int YieldFrame;
        internal Func<bool> Until;

        // Runs the routine up to its next yield.
        internal void Advance()
        {
            while (!Done)
            {
                if (Object.IsNull(Owner))
                {
                    Done = true;
                    return;
                }
                IEnumerator top = Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Done = true;
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!moved)
                {
                    Stack.Pop();
                    if (Stack.Count == 0)
                    {
                        Done = true;
                        return;
                    }
                    continue;
                }
                object cur = top.Current;
                YieldFrame = Time.frameCount;
                WaitForSeconds wfs = cur as WaitForSeconds;
                Coroutine co = cur as Coroutine;
                AsyncOperation op = cur as AsyncOperation;
                IEnumerator nested = cur as IEnumerator;
                if (wfs != null)
                {
                    Kind = Wait.Seconds;
                    ResumeTime = Time.time + wfs.seconds;
                }
                else if (cur is WaitForEndOfFrame)
                {
                    Kind = Wait.EndOfFrame;
                }
                else if (cur is WaitForFixedUpdate)
                {
                    Kind = Wait.Fixed;
                }
                else if (co != null)
                {
                    if (co.Done)
                    {
                        continue;
                    }
                    Kind = Wait.Until;
                    Until = () => co.Done;
                }
                else if (op != null)
                {
                    Kind = Wait.Until;
                    Until = () => op.isDone;
                }
                else if (nested != null)
                {
                    Stack.Push(nested);
                    continue;
                }
                else
                {
                    Kind = Wait.Frame;
                }
                return;
            }
        }

        internal bool Ready(Wait phase)
        {
            switch (Kind)
            {
                case Wait.Frame:
                    return phase == Wait.Frame && YieldFrame < Time.frameCount;
                case Wait.Seconds:
                    return phase == Wait.Frame && Time.time >= ResumeTime && YieldFrame < Time.frameCount;
                case Wait.Until:
                    return phase == Wait.Frame && Until();
                default:
                    return phase == Kind;
            }
        }
    }
}
