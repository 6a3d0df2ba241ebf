using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Refracts one ray at a spherical surface. The centre lies SphereRadius along the forward axis,
/// and a negative radius flips the normal for a concave face.
/// </summary>
public class LIOLens : LightInteractObject {
    public float N2Coeff = 1.0f;
    public float SphereRadius = 5.0f;

    protected override List<LightSource> getRays(LightSource lightSource, RaycastHit hit) {
        List<LightSource> results = new List<LightSource>();
        if (lightSource.RecursionDepth <= 0) {
            return results;
        }
        // Each hit makes one child ray parented under the incoming one, one level shallower,
        // keeping its width, wavelengths and colour.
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

    private bool IsInside(LightSource lightSource) {
        // Inside means the ray is already in the lens list, so the turn is reversed when
        // leaving.
        return insideLightObject.Contains(lightSource);
    }

    protected override void updateDirection(LightSource lightSource, List<LightSource> list, RaycastHit hit) {
        float n1 = lightSource.N1Coeff;
        foreach (LightSource l in list) {
            Vector3 HitPoint = hit.point;
            Vector3 Origin = transform.position + transform.forward * SphereRadius;
            Vector3 Normal = (HitPoint - Origin).normalized * Math.Sign(SphereRadius);
            Vector3 Direction = lightSource.Direction;
            double cosA = (Vector3.Dot(-Direction, Normal));
            double sinA = Math.Sqrt(1 - cosA * cosA);
            // Rounding can push cos² a little above 1; the NaN from the square root is then
            // treated as normal incidence.
            if (Double.IsNaN(sinA)) {
                sinA = 0;
            }

            double sinB;
            Quaternion q;

            if (!IsInside(lightSource)) {
                // Snell's law as written here: entering with n1=1, N2=1.5 and 30° in gives sinB
                // about 0.333, about 19.5°, so the ray turns by about 10.5°.
                sinB = sinA * n1 / N2Coeff;
                double degA = Math.Asin(sinA) * 180 / Math.PI;
                double degB = Math.Asin(sinB) * 180 / Math.PI;
                // The angle change is applied about the axis normal × direction. Swapping the
                // cross order on exit reverses the turn.
                q = Quaternion.AngleAxis((float)Math.Abs(degB - degA), Vector3.Cross(Normal, Direction));
            } else {
                sinB = sinA * n1 / N2Coeff;
                double degA = Math.Asin(sinA) * 180 / Math.PI;
                double degB = Math.Asin(sinB) * 180 / Math.PI;
                q = Quaternion.AngleAxis((float)Math.Abs(degB - degA), Vector3.Cross(Direction, Normal));
            }

            Direction = q * Direction;
            l.Direction = Direction;
        }
    }
}
