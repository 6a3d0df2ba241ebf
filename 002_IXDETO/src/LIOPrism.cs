/*
 * Refracts rays at a prism face and splits multi-wavelength light into separate rays. A ray with
 * several wavelengths yields one half-width child per wavelength, each bent with an index that is
 * lowered for shorter waves; a ray with zero or one wavelength yields a single child.
 * PrismINOUTType selects the refraction formula and the sense of rotation. An optional thin
 * continuation ray keeps the incoming direction. getRays builds the children, then updateDirection
 * places and turns them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LIOPrism : LightInteractObject {
    public enum PrismType {
        In,
        Out
    }

    /// <summary>
    /// The largest drop in index, applied at wavelength 380 and shrinking linearly to zero at 760.
    /// </summary>
    public const float WaveN2Correction = 0.2f;

    public float N2Coeff = 0;
    public PrismType PrismINOUTType;

    public bool DrawContinuation = false;



    protected override List<LightSource> getRays(LightSource lightSource, RaycastHit hit) {
        List<LightSource> results = new List<LightSource>();

        if (lightSource.RecursionDepth <= 0) {
            return results;
        }

        // A null or single-wavelength ray is not split; its one child copies the wavelengths and
        // colour.
        if (lightSource.WaveLenghts == null || lightSource.WaveLenghts.Length <= 1) {
            LightSource newLightSource = new GameObject().AddComponent<LightSource>();
            newLightSource.transform.parent = lightSource.transform;
            newLightSource.RecursionDepth = lightSource.RecursionDepth - 1;
            newLightSource.RayWidth = lightSource.RayWidth;
            newLightSource.WaveLenghts = lightSource.WaveLenghts;
            newLightSource.LightColor = lightSource.LightColor;
            newLightSource.UpdateColor();
            results.Add(newLightSource);
        } else {
            float[] WaveLenghts = lightSource.WaveLenghts;
            foreach (float wave in WaveLenghts) {
                LightSource newLightSource = new GameObject().AddComponent<LightSource>();
                newLightSource.RecursionDepth = lightSource.RecursionDepth - 1;
                newLightSource.transform.parent = lightSource.transform;
                newLightSource.RayWidth = lightSource.RayWidth / 2;
                newLightSource.WaveLenghts = new float[] { wave };
                newLightSource.UpdateColor();
                results.Add(newLightSource);
            }
        }

        // This ray must stay last in the list, because updateDirection treats the final element as
        // the continuation and resets its direction.
        if (DrawContinuation) {
            LightSource newLightSource = new GameObject().AddComponent<LightSource>();
            newLightSource.transform.parent = lightSource.transform;
            newLightSource.RayWidth = lightSource.RayWidth / 5;
            newLightSource.RecursionDepth = lightSource.RecursionDepth - 1;
            newLightSource.LightColor = lightSource.LightColor;
            newLightSource.IgnoreLightInteractObjects = true;
            newLightSource.UpdateColor();
            results.Add(newLightSource);
        }

        UpdateDirection(lightSource, results, hit);
        return results;
    }

    private bool IsInside(LightSource lightSource) {
        // Depends only on the configured prism type, not on the ray, so the choice is fixed per
        // component.
        return PrismINOUTType == PrismType.In;
    }

    protected override void updateDirection(LightSource lightSource, List<LightSource> list, RaycastHit hit) {
        float n1 = lightSource.N1Coeff;
        Vector3 Normal = hit.normal;
        Vector3 Direction = lightSource.Direction;
        foreach (LightSource l in list) {
            l.Position = hit.point;
            double cosA = (Vector3.Dot(-Direction, Normal));
            double sinA = Math.Sqrt(1 - cosA * cosA);
            // Rounding can push |cosA| slightly above 1 and make the square root NaN; treating
            // that case as head-on incidence keeps the angle finite.
            if (Double.IsNaN(sinA)) {
                sinA = 0;
            }

            double sinB;
            Quaternion q;
            // With N2Coeff 1.5, wavelength 760 keeps 1.5, 570 gives 1.4 and 380 gives 1.3. Rays
            // without exactly one wavelength, including the continuation, use N2Coeff unchanged.
            var n2 = l.WaveLenghts == null || l.WaveLenghts.Length != 1 ? N2Coeff :
                N2Coeff - (760 - l.WaveLenghts[0]) / 380 * WaveN2Correction;
            if (!IsInside(lightSource)) {

                sinB = sinA / n1 * n2;
                double degA = Math.Asin(sinA) * 180 / Math.PI;
                double degB = Math.Asin(sinB) * 180 / Math.PI;
                // The ray turns by the absolute angle difference about Normal×Direction; the other
                // branch uses the reversed axis, so it turns the opposite way.
                q = Quaternion.AngleAxis((float)Math.Abs(degB - degA), Vector3.Cross(Normal, Direction));
            } else {
                sinB = sinA * n1 / n2;
                double degA = Math.Asin(sinA) * 180 / Math.PI;
                double degB = Math.Asin(sinB) * 180 / Math.PI;
                q = Quaternion.AngleAxis((float)Math.Abs(degB - degA), Vector3.Cross(Direction, Normal));
            }

            Vector3 newDirection = q * Direction;
            l.Direction = newDirection;
        }
        if (DrawContinuation) {
            LightSource Cont = list[list.Count - 1];
            // Overwrites the rotated direction set in the loop, so the continuation goes straight
            // on.
            Cont.Direction = Direction;
        }
    }
}
