// Stand-in for DOTween's DOTween class, enums and delegates: tweens ticked on the engine's clock.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum LoopType { Restart, Yoyo }

    public enum Ease
    {
        Unset, Linear, OutSine, OutQuad, InOutQuad, InCubic, OutCubic, OutBack
    }

    /// <summary>Creates tweens and ticks the playing ones once a frame (EngineLoop calls Tick).</summary>
    public static class DOTween
    {
        internal static List<Tween> s_Tweens = new List<Tween>();
        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>
        /// This does nothing in this stub, whereas real DOTween sets its tweener and sequence pool
        /// capacities.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
        public static Sequence Sequence() { return Tween.Register(new Sequence()); }

        public static Tweener ToAlpha(DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, float endValue, float duration)
        {
            return Tweener.Make(null, duration, () =>
            {
                float s = getter().a;
                return p => { UnityEngine.Color c = getter(); c.a = s + (endValue - s) * p; setter(c); };
            });
        }

        public static int Kill(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in s_Tweens.ToArray())
                if (t.m_Active && Equals(t.m_Target, targetOrId)) { t.m_Active = false; n++; }
            return n;
        }

        public static int KillAll()
        {
            int n = s_Tweens.Count;
            foreach (Tween t in s_Tweens) t.m_Active = false;
            s_Tweens.Clear();
            return n;
        }

        internal static void Tick(double deltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray()) if (t.m_Active) t.Tick(deltaTime);
            s_Tweens.RemoveAll(t => !t.m_Active);
        }
    }
}
