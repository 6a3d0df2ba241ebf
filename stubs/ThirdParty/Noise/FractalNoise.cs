// Stand-in for the FractalNoise script of Unity's procedural examples, which can't be had here: Musgrave's hybrid multifractal over gradient noise.
using System;

public class FractalNoise
{
    readonly Perlin noise = new Perlin();
    readonly float lacunarity;
    readonly float octaves;
    // The weight of each octave: lacunarity^(-i*H).
    readonly float[] exponents;

    // h: roughness (higher is smoother); lacunarity: frequency step between octaves; octaves: count, the fraction adds part of one more.
    public FractalNoise(float h, float lacunarity, float octaves)
    {
        this.lacunarity = lacunarity;
        this.octaves = octaves;
        exponents = new float[(int)octaves + 1];
        float frequency = 1f;
        for (int i = 0; i < exponents.Length; i++)
        {
            exponents[i] = (float)Math.Pow(frequency, -h);
            frequency *= lacunarity;
        }
    }

    // Smooth where the signal is low, rough where it is high: each octave is weighted by the ones before it.
    public float HybridMultifractal(float x, float y, float offset)
    {
        float result = (noise.Noise(x, y) + offset) * exponents[0];
        float weight = result;
        x *= lacunarity;
        y *= lacunarity;
        int i;
        for (i = 1; i < (int)octaves; i++)
        {
            if (weight > 1f)
            {
                weight = 1f;
            }
            float signal = (noise.Noise(x, y) + offset) * exponents[i];
            result += weight * signal;
            weight *= signal;
            x *= lacunarity;
            y *= lacunarity;
        }
        float remainder = octaves - (int)octaves;
        if (remainder != 0f)
        {
            result += remainder * noise.Noise(x, y) * exponents[i];
        }
        return result;
    }
}
