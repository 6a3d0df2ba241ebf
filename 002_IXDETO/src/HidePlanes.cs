/*
 * Keeps a running count of the listed HideArrows that are visible. This object's collider and
 * renderer are enabled only while that count is at least NeedCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class HidePlanes : MonoBehaviour
{
    public int NeedCount = 3;
    public List<HideArrows> HideArrows = new List<HideArrows>();
    int active;
    Collider cl;
    Renderer rr;


    void Start()
    {
        cl = GetComponent<Collider>();
        rr = GetComponent<Renderer>();
        // Assumes every arrow starts visible, matching HideArrows' initial state. For example,
        // with four arrows and NeedCount 3, hiding two drops active to 2 and hides this plane.
        active = this.HideArrows.Count;
        foreach (HideArrows item in this.HideArrows)
        {
            item.EnabledChanged += (b) =>
            {
                if (b)
                    active++;
                else
                    active--;
                var state = active >= NeedCount;
                cl.enabled = state;
                rr.enabled = state;
            };
        }
    }

}
