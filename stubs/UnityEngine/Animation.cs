// Stand-in for Unity's legacy Animation: named clips with a length and no curves; states run in time and stop at their end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public readonly AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = clip.wrapMode;
        }

        public float length => clip.length;

        public float normalizedTime
        {
            get => length > 0 ? time / length : 0f;
            set => time = value * length;
        }

        /// <summary>
        /// Moves on by dt at its speed. Looping clips run on; ClampForever holds at the end; the others stop
        /// at their end (at their start when played backwards) and go back to time 0.
        /// </summary>
        internal void Advance(float dt)
        {
            time += dt * speed;
            if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong) return;
            bool over = speed > 0 ? time >= length : speed < 0 && time <= 0;
            if (!over) return;
            if (wrapMode == WrapMode.ClampForever)
                time = speed > 0 ? length : 0;
            else
            {
                enabled = false;
                time = 0;
            }
        }
    }

    /// <summary>
    /// Plays states by name; every frame (Engine.FrameTick) the playing states of enabled animations on
    /// active objects move on by deltaTime.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] AnimationClip[] m_Animations = new AnimationClip[0];
        /// <summary>Built from the clips on first use; a copy made by Instantiate builds its own.</summary>
        [NonSerialized] List<AnimationState> states;

        static readonly List<Animation> playing = new List<Animation>();

        static Animation()
        {
            Engine.FrameTick += Tick;
        }

        static void Tick(float dt)
        {
            foreach (Animation a in playing.ToArray())
            {
                if (!a) { playing.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                foreach (AnimationState s in a.States)
                    if (s.enabled) s.Advance(dt);
                if (!a.isPlaying) playing.Remove(a);
            }
        }

        List<AnimationState> States
        {
            get
            {
                if (states == null)
                {
                    states = new List<AnimationState>();
                    foreach (AnimationClip c in m_Animations)
                        if (c != null) states.Add(new AnimationState(c, c.name));
                    if (m_Clip != null && this[m_Clip.name] == null) states.Add(new AnimationState(m_Clip, m_Clip.name));
                }
                return states;
            }
        }

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip
        {
            get => m_Clip;
            set
            {
                m_Clip = value;
                if (value != null && this[value.name] == null) States.Add(new AnimationState(value, value.name));
            }
        }

        public AnimationState this[string name] => States.Find(s => s.name == name);

        public bool isPlaying => States.Exists(s => s.enabled);

        public bool IsPlaying(string name) => this[name]?.enabled ?? false;

        /// <summary>Adds the clip under that name (a copy of it when the name differs).</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip.name != newName)
                clip = new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
            Array.Resize(ref m_Animations, m_Animations.Length + 1);
            m_Animations[m_Animations.Length - 1] = clip;
            States.RemoveAll(s => s.name == newName);
            States.Add(new AnimationState(clip, newName));
        }

        public bool Play() => m_Clip != null && Play(m_Clip.name);

        /// <summary>Stops the other states and plays this one on from its current time.</summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\n"
                    + "Please attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
                return false;
            }
            foreach (AnimationState s in States)
                if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            state.weight = 1f;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        /// <summary>Stops every state and rewinds it.</summary>
        public void Stop()
        {
            foreach (AnimationState s in States) { s.enabled = false; s.time = 0; }
        }

        public void Rewind()
        {
            foreach (AnimationState s in States) s.time = 0;
        }

        public IEnumerator GetEnumerator() => States.GetEnumerator();
    }
}
