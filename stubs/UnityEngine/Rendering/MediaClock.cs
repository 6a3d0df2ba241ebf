// Stand-in for the Unity engine (UnityEngine), which can't be had here: the clock that moves animations, particles and sounds on in time.
using System.Collections.Generic;

namespace UnityEngine
{
    // A component that moves on in time each frame, after the Update messages.
    internal interface ITimed
    {
        void Advance(float deltaTime);
    }

    internal static class MediaClock
    {
        static readonly List<Component> timed = new List<Component>();

        // Safe to call often: the clock listens to EngineHost.AfterUpdate once, even after a Reset.
        public static void Add(Component c)
        {
            EngineHost.AfterUpdate -= Tick;
            EngineHost.AfterUpdate += Tick;
            if (!timed.Contains(c))
                timed.Add(c);
        }

        static void Tick(float deltaTime)
        {
            foreach (var c in timed.ToArray())
            {
                if (c == null)
                {
                    timed.Remove(c);
                    continue;
                }
                var b = c as Behaviour;
                if (c.gameObject.activeInHierarchy && (b == null || b.enabled))
                    ((ITimed)c).Advance(deltaTime);
            }
        }
    }
}
