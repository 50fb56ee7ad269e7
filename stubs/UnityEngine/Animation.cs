// Stand-in for the Unity engine's Animator, RuntimeAnimatorController, Animation and AnimationClip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Controller asset; Events (non-Unity) maps a bool parameter turning true to the method its clip's event calls.</summary>
    public class RuntimeAnimatorController : Object
    {
        public Dictionary<string, string> Events = new Dictionary<string, string>();
    }

    /// <summary>Parameters only; a bool turning true sends the mapped event 0.3 s of game time later.</summary>
    public class Animator : Behaviour
    {
        internal const double EventDelay = 0.3;
        internal static List<KeyValuePair<Animator, KeyValuePair<double, string>>> s_Pending = new List<KeyValuePair<Animator, KeyValuePair<double, string>>>();
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            m_Params[name] = value;
            if (value && !was && runtimeAnimatorController != null && runtimeAnimatorController.Events.TryGetValue(name, out string method))
                s_Pending.Add(new KeyValuePair<Animator, KeyValuePair<double, string>>(this, new KeyValuePair<double, string>(EngineLoop.s_Time + EventDelay, method)));
        }

        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }

        /// <summary>The state resets when the animator is disabled or its object deactivated.</summary>
        internal override void OnEngineDisable()
        {
            m_Params.Clear();
            s_Pending.RemoveAll(p => p.Key == this);
        }

        internal static void Tick()
        {
            foreach (KeyValuePair<Animator, KeyValuePair<double, string>> p in s_Pending.ToArray())
            {
                if (EngineLoop.s_Time < p.Value.Key - EngineLoop.Eps) continue;
                s_Pending.Remove(p);
                if (p.Key && p.Key.isActiveAndEnabled) p.Key.gameObject.SendMessage(p.Value.Value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length = 0.5f;
    }

    /// <summary>Legacy animation; isPlaying stays true for the clip's length after Play.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [NonSerialized] double m_End = -1;

        public bool isPlaying { get { return m_End >= 0 && EngineLoop.s_Time < m_End - EngineLoop.Eps; } }
        public bool Play() { m_End = EngineLoop.s_Time + (clip != null ? clip.length : 0.5f); return true; }
        public void Stop() { m_End = -1; }
        internal override void OnEngineDisable() { Stop(); }
    }
}
