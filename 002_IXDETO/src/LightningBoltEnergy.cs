/*
 * Animates a jittering lightning bolt between this object and target with a legacy
 * ParticleEmitter. Start emits zigs particles once and caches the particle array and the
 * end-to-end distance. Each Update places particle i at fraction i/zigs along the line and offsets
 * it with Perlin noise scaled by a sine weight. It then writes the array back and moves the
 * optional start and end lights onto the first and last particles.
 */
using UnityEngine;

public class LightningBoltEnergy : MonoBehaviour
{
    public Transform target;
    public int zigs = 100;
    public float speed = 1f;
    public float scale = 1f;
    public Light startLight;
    public Light endLight;
    [Range(0.0f, Mathf.PI)]
    public float r;

    Perlin noise;
    float oneOverZigs;

    Particle[] particles;
    float distance;

    private void Start()
    {
        // Spacing per particle; with zigs 100 the last particle (i = 99) sits at 0.99 of the way,
        // not on the target.
        oneOverZigs = 1f / zigs;

        GetComponent<ParticleEmitter>().emit = false;
        GetComponent<ParticleEmitter>().Emit(zigs);

        particles = GetComponent<ParticleEmitter>().particles;

        // Measured once, so moving either end later does not change the sine weighting.
        distance = Vector3.Distance(transform.position, target.position);
    }

    private float remap(float value, float low1, float high1, float low2, float high2)
    {
        // Linear map from [low1, high1] to [low2, high2]; e.g. remap(0.5, 0, 2, 0, π) = π/4.
        return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
    }

    private void Update()
    {
        if (noise == null) noise = new Perlin();

        // Three rates (π/4, π/3 and π/2 per second at speed 1) keep the x, y and z noise out of
        // step.
        float timex = Time.time * speed * Mathf.PI / 4f;
        float timey = Time.time * speed * Mathf.PI / 3f;
        float timez = Time.time * speed * Mathf.PI / 2f;

        for (int i = 0; i < particles.Length; i++)
        {
            Vector3 position = Vector3.Lerp(transform.position, target.position, oneOverZigs * (float)i);
            // The argument works out to fraction*r/distance; e.g. distance 4, r = π and fraction
            // 0.5 give sin(π/8) ≈ 0.38. Particle 0 gets sin 0, so it has no offset and stays on
            // this object.
            float sin = Mathf.Sin(remap(oneOverZigs * (float)i, 0f, distance, 0f, r));
            Vector3 offset = new Vector3(noise.Noise(timex * sin),
                                         noise.Noise(timey * sin),
                                         noise.Noise(timez * sin)) * sin; //used sin because it looks nice

            position += (offset * scale);

            particles[i].position = position;
            particles[i].color = Color.white; //color is just an example
            particles[i].energy = 1f;
        }

        // The edited array is assigned back so the emitter shows the new positions.
        GetComponent<ParticleEmitter>().particles = particles;

        // Lights move only when at least two particles exist.
        if (GetComponent<ParticleEmitter>().particleCount >= 2)
        {
            if (startLight) startLight.transform.position = particles[0].position;
            if (endLight) endLight.transform.position = particles[particles.Length - 1].position;
        }
    }
}
