// Stand-in for the Unity engine's ParticleSystem (the module settings; nothing is drawn).
namespace UnityEngine
{
    /// <summary>Module settings only; Play, Stop and Emit draw nothing.</summary>
    public class ParticleSystem : Component
    {
        internal Color m_StartColor = Color.white;
        internal Vector3 m_ShapeScale = Vector3.one;
        internal float m_Gravity;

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
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            public Vector3 scale { get { return m_System.m_ShapeScale; } set { m_System.m_ShapeScale = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }

        /// <summary>
        /// Play, Stop and Emit have empty bodies, so nothing about the system changes. In Unity
        /// they start and stop the simulation and spawn particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Emit(int count) { }
    }
}
