// Stand-in for DOTween's Tween, Tweener and Sequence and their setting/control extension methods.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>A timeline: duration per loop; start values are taken when it starts.</summary>
    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.Unset;
        internal TweenCallback m_OnComplete;
        internal bool m_Active = true, m_Started;
        internal bool m_Nested;
        internal double m_Elapsed;


        internal static T Register<T>(T t) where T : Tween { DOTween.s_Tweens.Add(t); return t; }

        internal int Loops { get { return m_Loops < 0 && m_Nested ? 1 : m_Loops; } }
        /// <summary>All loops; infinite when looping for ever.</summary>
        internal double FullDuration { get { return Loops < 0 ? double.PositiveInfinity : (double)m_Duration * Loops; } }

        internal bool TargetGone { get { return m_Target is UnityEngine.Object o && o == null; } }

        internal void Tick(double dt)
        {
            if (TargetGone) { m_Active = false; return; }
            m_Elapsed += dt;
            if (m_Elapsed >= FullDuration - UnityEngine.EngineLoop.Eps) m_Elapsed = FullDuration;
            Goto(m_Elapsed);
            if (m_Elapsed >= FullDuration - UnityEngine.EngineLoop.Eps) Finish();
        }

        void Finish()
        {
            m_Active = false;
            Call(m_OnComplete);
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { UnityEngine.EngineLoop.Report(e); }
        }

        /// <summary>Moves the tween to time t and applies it.</summary>
        internal void Goto(double t)
        {
            if (TargetGone) return;
            double full = FullDuration;
            if (t > full) t = full;
            if (!m_Started) { m_Started = true; Startup(); }
            int loop;
            double inLoop;
            if (m_Duration > 0f)
            {
                loop = (int)Math.Floor(t / m_Duration + 1e-9);
                inLoop = t - (double)loop * m_Duration;
                if (Loops >= 0 && loop >= Loops) { loop = Loops - 1; inLoop = m_Duration; }
                if (inLoop < 1e-9 && loop > 0 && t >= full - 1e-9) { loop--; inLoop = m_Duration; }
            }
            else { inLoop = 0; loop = Math.Max(0, Loops - 1); }
            float f = m_Duration > 0f ? (float)(inLoop / m_Duration) : 1f;
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            Apply(loop, f, inLoop);
        }

        internal abstract void Startup();
        internal abstract void Apply(int loop, float fraction, double inLoop);
    }

    /// <summary>A tween of one value; the setup captures the start and returns the applier.</summary>
    public class Tweener : Tween
    {
        Func<Action<float>> m_Setup;
        Action<float> m_Apply;

        internal static Tweener Make(object target, float duration, Func<Action<float>> setup)
        {
            return Register(new Tweener { m_Target = target, m_Duration = duration, m_Setup = setup });
        }

        internal override void Startup() { m_Apply = m_Setup(); }

        internal override void Apply(int loop, float fraction, double inLoop)
        {
            m_Apply(Easing.Evaluate(m_Ease == Ease.Unset ? DOTween.defaultEaseType : m_Ease, fraction));
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        internal List<KeyValuePair<double, Tween>> m_Items = new List<KeyValuePair<double, Tween>>();
        internal List<KeyValuePair<double, TweenCallback>> m_Callbacks = new List<KeyValuePair<double, TweenCallback>>();
        double m_PrevInLoop = -1;
        int m_PrevLoop;

        internal Sequence() { m_Ease = Ease.Linear; }

        internal void Add(double at, Tween t)
        {
            DOTween.s_Tweens.Remove(t);
            t.m_Nested = true;
            m_Items.Add(new KeyValuePair<double, Tween>(at, t));
            m_Duration = (float)Math.Max(m_Duration, at + t.FullDuration);
        }

        internal void AddCallback(double at, TweenCallback cb)
        {
            m_Callbacks.Add(new KeyValuePair<double, TweenCallback>(at, cb));
            m_Duration = (float)Math.Max(m_Duration, at);
        }

        internal override void Startup() { }

        internal override void Apply(int loop, float fraction, double inLoop)
        {
            double t = m_LoopType == LoopType.Yoyo && loop % 2 == 1 ? m_Duration - inLoop : inLoop;
            if (loop != m_PrevLoop && m_LoopType != LoopType.Yoyo)
            {
                for (int i = m_Items.Count - 1; i >= 0; i--) if (m_Items[i].Value.m_Started) Place(m_Items[i], 0);
                m_PrevInLoop = -1;
            }
            m_PrevLoop = loop;
            double prev = m_PrevInLoop;
            m_PrevInLoop = t;
            foreach (KeyValuePair<double, Tween> item in m_Items.ToArray())
                if (t >= item.Key || item.Value.m_Started) Place(item, t);
            foreach (KeyValuePair<double, TweenCallback> cb in m_Callbacks.ToArray())
                if (t > prev ? cb.Key > prev && cb.Key <= t : cb.Key >= t && cb.Key < prev) Call(cb.Value);
        }

        static void Place(KeyValuePair<double, Tween> item, double t)
        {
            Tween tw = item.Value;
            double local = Math.Max(0, Math.Min(t - item.Key, tw.FullDuration));
            if (tw.m_Started && local == tw.m_Elapsed) return;
            bool wasDone = tw.m_Started && tw.m_Elapsed >= tw.FullDuration;
            tw.m_Elapsed = local;
            tw.Goto(local);
            if (!wasDone && local >= tw.FullDuration) Call(tw.m_OnComplete);
        }
    }

    /// <summary>Tween settings, chained as in DOTween.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; t.m_LoopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.m_Duration, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.m_Duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.m_Duration, callback); return s; }
    }

    /// <summary>Tween control; every call ignores a null tween, as the scripts rely on.</summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Only clears the active flag, and there is no complete argument; DOTween's Kill takes an
        /// optional complete flag that, when true, sends the tween to its end first.
        /// </summary>
        public static void Kill(this Tween t) { if (t != null) t.m_Active = false; }
    }
}
