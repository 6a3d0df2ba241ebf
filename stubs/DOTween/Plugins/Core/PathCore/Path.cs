// Stand-in for DOTween (DG.Tweening), which can't be had here: a linear waypoint path walked at constant speed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public PathType type;
        public Vector3[] wps;
        float[] lengths;
        float length;

        public Path(PathType type, Vector3[] waypoints)
        {
            this.type = type;
            wps = waypoints;
        }

        // The tween's start position becomes waypoint 0, before the given waypoints.
        internal void StartAt(Vector3 start)
        {
            var all = new List<Vector3> { start };
            all.AddRange(wps);
            wps = all.ToArray();
            lengths = new float[wps.Length - 1];
            length = 0f;
            for (int i = 0; i < lengths.Length; i++)
            {
                lengths[i] = Vector3.Distance(wps[i], wps[i + 1]);
                length += lengths[i];
            }
        }

        // The point at fraction perc (0..1) of the whole length, and the index of the segment it lies on.
        internal Vector3 GetPoint(float perc, out int segment)
        {
            float distance = perc * length;
            for (segment = 0; segment < lengths.Length - 1; segment++)
            {
                if (distance <= lengths[segment])
                {
                    break;
                }
                distance -= lengths[segment];
            }
            if (lengths.Length == 0)
            {
                return wps[0];
            }
            float t = lengths[segment] > 0f ? distance / lengths[segment] : 1f;
            return Vector3.LerpUnclamped(wps[segment], wps[segment + 1], t);
        }
    }
}
