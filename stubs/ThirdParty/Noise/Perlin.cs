// Stand-in for the Perlin noise script of Unity's procedural examples, which can't be had here: gradient noise in one and two dimensions.
using System;

public class Perlin
{
    const int Size = 256;
    // A shuffled 0..255 twice over, so that lattice hashes need no wrap.
    readonly int[] perm = new int[Size * 2];
    readonly float[] grad1 = new float[Size];
    readonly float[] grad2x = new float[Size];
    readonly float[] grad2y = new float[Size];

    public Perlin()
    {
        var random = new Random(Size);
        for (int i = 0; i < Size; i++)
        {
            perm[i] = i;
            grad1[i] = (float)(random.NextDouble() * 2.0 - 1.0);
            double angle = random.NextDouble() * Math.PI * 2.0;
            grad2x[i] = (float)Math.Cos(angle);
            grad2y[i] = (float)Math.Sin(angle);
        }
        for (int i = Size - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            int k = perm[i];
            perm[i] = perm[j];
            perm[j] = k;
        }
        for (int i = 0; i < Size; i++)
        {
            perm[Size + i] = perm[i];
        }
    }

    // Smooth step 6t^5 - 15t^4 + 10t^3: no seams in value or slope at the lattice points.
    static float Fade(float t)
    {
        return t * t * t * (t * (t * 6f - 15f) + 10f);
    }

    static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    // Zero at every integer x; about -0.5..0.5 between.
    public float Noise(float x)
    {
        int xi = (int)Math.Floor(x);
        float f = x - xi;
        int i0 = perm[xi & (Size - 1)];
        int i1 = perm[(xi + 1) & (Size - 1)];
        return Lerp(grad1[i0] * f, grad1[i1] * (f - 1f), Fade(f));
    }

    // Zero at every lattice point; about -0.7..0.7 between.
    public float Noise(float x, float y)
    {
        int xi = (int)Math.Floor(x);
        int yi = (int)Math.Floor(y);
        float fx = x - xi;
        float fy = y - yi;
        int a = perm[xi & (Size - 1)];
        int b = perm[(xi + 1) & (Size - 1)];
        float n00 = Dot(perm[a + (yi & (Size - 1))], fx, fy);
        float n10 = Dot(perm[b + (yi & (Size - 1))], fx - 1f, fy);
        float n01 = Dot(perm[a + ((yi + 1) & (Size - 1))], fx, fy - 1f);
        float n11 = Dot(perm[b + ((yi + 1) & (Size - 1))], fx - 1f, fy - 1f);
        float u = Fade(fx);
        return Lerp(Lerp(n00, n10, u), Lerp(n01, n11, u), Fade(fy));
    }

    float Dot(int g, float x, float y)
    {
        return grad2x[g] * x + grad2y[g] * y;
    }
}
