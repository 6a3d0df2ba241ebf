// Stand-in for the Unity engine (UnityEngine), which can't be had here: the legacy Animation with its named states that play in time, and the Animator's parameters. Nothing is posed or drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0, StopAll = 4
    }

    public partial class AnimationClip : Object
    {
        // Clips hold no keys here; one made without a length lasts a second.
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public partial class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;

        public float length
        {
            get { return clip.length; }
        }
    }

    public partial class Animation : Behaviour, IEnumerable, ITimed
    {
        List<AnimationState> states = new List<AnimationState>();
        string queued;
        bool started;

        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public Animation()
        {
            MediaClock.Add(this);
        }

        // Only the clips the object was given have states; any other name gives null.
        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        // A clip that plays automatically counts as playing from the start, before the first frame moves it.
        public bool isPlaying
        {
            get { return states.Exists(s => s.enabled) || (!started && playAutomatically && clip != null); }
        }

        public bool IsPlaying(string name)
        {
            var state = states.Find(s => s.name == name);
            return state != null && state.enabled;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
                clip = new AnimationClip { name = newName };
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public int GetClipCount()
        {
            return states.Count;
        }

        // Plays the default clip, else the first one the object holds; without any it plays nothing.
        public bool Play()
        {
            if (clip == null && states.Count == 0)
                return false;
            if (clip == null)
                clip = states[0].clip;
            if (!states.Exists(s => s.clip == clip))
                AddClip(clip, clip.name);
            return Play(states.Find(s => s.clip == clip).name);
        }

        // Plays from the state's current time; the other states stop.
        // A script's Play or Stop comes after the automatic play (done before any Start), so it replaces it.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            var state = this[animation];
            if (state == null)
                return false;
            started = true;
            foreach (var s in states)
                if (s != state)
                    StopState(s);
            state.enabled = true;
            state.weight = 1f;
            MediaClock.Add(this);
            return true;
        }

        // Plays the state alongside the others, at the given weight.
        public void Blend(string animation, float targetWeight)
        {
            var state = this[animation];
            if (state == null)
                return;
            state.enabled = true;
            state.weight = targetWeight;
            MediaClock.Add(this);
        }

        // Plays the state once the ones playing now have finished.
        public AnimationState CrossFadeQueued(string animation)
        {
            var state = this[animation];
            if (state == null)
                return null;
            if (isPlaying)
                queued = animation;
            else
                Play(animation);
            return state;
        }

        public void Stop()
        {
            started = true;
            queued = null;
            foreach (var s in states)
                StopState(s);
        }

        public void Stop(string name)
        {
            var state = states.Find(s => s.name == name);
            if (state != null)
                StopState(state);
        }

        static void StopState(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToArray().GetEnumerator();
        }

        WrapMode ModeOf(AnimationState s)
        {
            if (s.wrapMode != WrapMode.Default)
                return s.wrapMode;
            if (s.clip.wrapMode != WrapMode.Default)
                return s.clip.wrapMode;
            return wrapMode;
        }

        void ITimed.Advance(float deltaTime)
        {
            if (!started)
            {
                started = true;
                if (playAutomatically && clip != null && !isPlaying)
                    Play();
            }
            foreach (var s in states)
            {
                if (!s.enabled)
                    continue;
                s.time += deltaTime * s.speed;
                var mode = ModeOf(s);
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong)
                    continue;
                if (mode == WrapMode.ClampForever)
                    s.time = Mathf.Clamp(s.time, 0f, s.length);
                else if ((s.speed > 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0))
                    StopState(s);
            }
            if (queued != null && !isPlaying)
            {
                var next = queued;
                queued = null;
                Play(next);
            }
        }
    }

    // Holds the parameters the code sets; no state machine runs.
    public partial class Animator : Behaviour
    {
        // Runtime state: a copy starts with no parameters set.
        [System.NonSerialized]
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && (bool)v;
        }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) ? (float)v : 0f;
        }
    }
}
