// Stand-in for the Unity engine (UnityEngine), which can't be had here: ParticleSystem and the legacy ParticleEmitter, which emit, move and age their particles in time and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ParticleSystem : Component, ITimed
    {
        // The remaining lifetimes of the living particles.
        List<float> alive = new List<float>();
        float toEmit;
        // Plays from the start, as a system that plays on awake does.
        bool playing = true;

        public float emissionRate = 10f;
        public bool enableEmission = true;
        public float startLifetime = 5f;
        public Color startColor = Color.white;

        public ParticleSystem()
        {
            MediaClock.Add(this);
        }

        public bool isPlaying
        {
            get { return playing; }
        }

        public int particleCount
        {
            get { return alive.Count; }
        }

        public void Play()
        {
            playing = true;
            MediaClock.Add(this);
        }

        public void Stop()
        {
            playing = false;
            toEmit = 0;
        }

        public void Clear()
        {
            alive.Clear();
        }

        public void Emit(int count)
        {
            MediaClock.Add(this);
            for (int i = 0; i < count; i++)
                alive.Add(startLifetime);
        }

        void ITimed.Advance(float deltaTime)
        {
            var list = alive;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                list[i] -= deltaTime;
                if (list[i] <= 0)
                    list.RemoveAt(i);
            }
            if (playing && enableEmission)
            {
                toEmit += emissionRate * deltaTime;
                int n = (int)toEmit;
                toEmit -= n;
                // No cap on the particle count applies here, unlike Unity, whose system stops
                // emitting once it reaches its maximum particles (1000 by default).
                Emit(n);
            }
        }
    }

    // A particle of the legacy ParticleEmitter.
    public partial struct Particle
    {
        public Vector3 position;
        public float energy;
        public Color color;
    }

    public partial class ParticleEmitter : Component, ITimed
    {
        List<Particle> alive = new List<Particle>();
        float toEmit;

        public bool emit = true;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public float minEnergy = 3f;
        public float maxEnergy = 3f;

        public ParticleEmitter()
        {
            MediaClock.Add(this);
        }

        public int particleCount
        {
            get { return alive.Count; }
        }

        // A copy both ways: changes apply when written back.
        public Particle[] particles
        {
            get { return alive.ToArray(); }
            set
            {
                alive.Clear();
                foreach (var p in value)
                    if (p.energy > 0)
                        alive.Add(p);
            }
        }

        public void Emit(int count)
        {
            MediaClock.Add(this);
            for (int i = 0; i < count; i++)
            {
                float energy = Random.Range(minEnergy, maxEnergy);
                alive.Add(new Particle
                {
                    position = transform.position,
                    energy = energy,
                    color = Color.white
                });
            }
        }

        void ITimed.Advance(float deltaTime)
        {
            var list = alive;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var p = list[i];
                p.energy -= deltaTime;
                if (p.energy <= 0)
                    list.RemoveAt(i);
                else
                    list[i] = p;
            }
            if (emit)
            {
                toEmit += Random.Range(minEmission, maxEmission) * deltaTime;
                int n = (int)toEmit;
                toEmit -= n;
                Emit(n);
            }
        }
    }
}
