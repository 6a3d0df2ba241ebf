/*
 * Wire between two element cleats. IsSame treats A to B and B to A as the same connection, and
 * Length is the current world-space distance between the cleats.
 */
using UnityEngine;

public class PlaygroundConnection
{
    public ElementCleatBehaviour ACleat { get; set; }
    public ElementCleatBehaviour BCleat { get; set; }

    public float Length
    {
        get
        {
            return Vector3.Distance(ACleat.gameObject.transform.position, BCleat.gameObject.transform.position);
        }
    }

    public bool IsSame(PlaygroundConnection other)
    {
        return (this.ACleat == other.ACleat && this.BCleat == other.BCleat) || (this.BCleat == other.ACleat && this.ACleat == other.BCleat);
    }

    public override string ToString()
    {
        return ACleat.name + "=>" + BCleat.name;
    }
}
