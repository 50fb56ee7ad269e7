// Stand-in for the Unity engine's ParticleSystem (play state and the module settings; nothing is drawn).
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    /// <summary>Plays from Play (or activation when playOnAwake) until Stop.</summary>
    public class ParticleSystem : Component
    {
        internal Color m_StartColor = Color.white;
        internal float m_Duration = 5f;
        internal bool m_Loop = true, m_PlayOnAwake = true;
        internal Vector3 m_ShapeScale = Vector3.one;
        internal float m_Gravity;
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] int m_Particles;

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>Writes through to the system it came from.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value.color; } }
            public MinMaxCurve gravityModifier { get { return m_System.m_Gravity; } set { m_System.m_Gravity = value.constant; } }
            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            public Vector3 scale { get { return m_System.m_ShapeScale; } set { m_System.m_ShapeScale = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isEmitting { get { return isPlaying; } }
        public int particleCount { get { return m_Particles; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, p => { p.m_Playing = true; p.m_Paused = false; p.m_Particles = 1; }); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { Each(withChildren, p => { p.m_Playing = false; if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Particles = 0; }); }
        public void Pause(bool withChildren = true) { Each(withChildren, p => p.m_Paused = true); }
        public void Clear(bool withChildren = true) { Each(withChildren, p => p.m_Particles = 0); }
        public void Emit(int count) { m_Particles += count; }
        public bool IsAlive(bool withChildren = true) { return m_Playing || m_Particles > 0; }

        void Each(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren) { action(this); return; }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) action(p);
        }

        internal override void ActiveChanged(bool on)
        {
            if (on && m_PlayOnAwake) Play(false);
            else if (!on) { m_Playing = false; m_Particles = 0; }
        }
    }
}
