/*
 * Reflects an incoming light ray: each hit yields one child ray at the hit point, with its
 * direction mirrored about the surface normal. No child is made once the incoming ray's recursion
 * depth has run out.
 */
using System.Collections.Generic;
using UnityEngine;

public class LIOMirror : LightInteractObject {
    /// <summary>
    /// Makes one reflected child ray at the hit point, one level shallower, carrying over width,
    /// wavelengths and colour.
    /// </summary>
    protected override List<LightSource> getRays(LightSource lightSource, RaycastHit hit) {
        List<LightSource> results = new List<LightSource>();
        // A depth of zero or below yields an empty list, which ends the chain of reflections.
        if (lightSource.RecursionDepth <= 0) {
            return results;
        }
        LightSource newLightSource = new GameObject().AddComponent<LightSource>();
        newLightSource.RecursionDepth = lightSource.RecursionDepth - 1;
        newLightSource.transform.parent = lightSource.transform;
        newLightSource.RayWidth = lightSource.RayWidth;
        newLightSource.WaveLenghts = lightSource.WaveLenghts;
        newLightSource.LightColor = lightSource.LightColor;
        newLightSource.Position = hit.point;
        results.Add(newLightSource);
        UpdateDirection(lightSource, results, hit);
        return results;
    }

    protected override void updateDirection(LightSource lightSource, List<LightSource> list, RaycastHit hit) {
        foreach (LightSource l in list) {
            // For example, direction (1,-1,0) hitting normal (0,1,0) becomes (1,1,0).
            l.Direction = Vector3.Reflect(lightSource.Direction, hit.normal);
        }
    }

}
