// Stand-in for the Unity engine's player loop and Time: one clock the host drives frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Frame clock; deltaTime is 1/60 s of game time scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Always 1/60 s times timeScale, so a timeScale of 0.5 gives about 0.00833 however long
        /// the frame really took; Unity's deltaTime measures the time the last frame actually took.
        /// </summary>
        public static float deltaTime { get { return EngineLoop.FrameStep * timeScale; } }
        /// <summary>
        /// Adds 1/60 s for each simulated frame whatever timeScale is, so 120 RunFrame calls give 2
        /// regardless of wall-clock time; Unity's value is the real time elapsed since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)EngineLoop.s_Unscaled; } }
    }

    /// <summary>Non-Unity: the frame loop the host drives (Start, Update, coroutines, Invoke, LateUpdate, tweens, animator events, destroys).</summary>
    public static class EngineLoop
    {
        internal const float FrameStep = 1f / 60f;
        internal const double Eps = 1e-4;
        internal static int s_Frame;
        internal static double s_Time, s_Unscaled;
        internal static List<GameObject> s_GameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<Invocation> s_Invokes = new List<Invocation>();
        static List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        static Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

        /// <summary>Exceptions thrown by scripts during messages, coroutines and callbacks (also logged).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal class Invocation
        {
            public MonoBehaviour m_Owner;
            public string m_Method;
            public double m_Due;
            public int m_Frame;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60.0); i > 0; i--) RunFrame();
        }

        public static void RunFrame()
        {
            s_Frame++;
            s_Time += Time.timeScale / 60.0;
            s_Unscaled += 1.0 / 60.0;
            Input.NextFrame();
            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
                if (!b.m_Started && b.m_Live && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    if (SendLife(b, "Start") is System.Collections.IEnumerator e) b.StartCoroutine(e);
                }
            foreach (MonoBehaviour b in behaviours) if (b.m_Started && b.m_Live && !b.m_Destroyed) SendLife(b, "Update");
            foreach (Coroutine c in s_Coroutines.ToArray()) if (!c.m_Done && !(c.m_Wait is WaitForEndOfFrame) && c.Ready()) c.Advance();
            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (i.m_Frame >= s_Frame || s_Time < i.m_Due - Eps || !s_Invokes.Contains(i)) continue;
                s_Invokes.Remove(i);
                if (i.m_Owner.m_Destroyed) continue;
                MethodInfo m = FindMessage(i.m_Owner.GetType(), i.m_Method);
                if (m != null) Call(i.m_Owner, m, null);
                else Debug.LogError("Invoke: " + i.m_Owner.GetType().Name + " has no method " + i.m_Method + ".");
            }
            foreach (MonoBehaviour b in behaviours) if (b.m_Started && b.m_Live && !b.m_Destroyed) SendLife(b, "LateUpdate");
            DG.Tweening.DOTween.Tick(Time.timeScale / 60.0);
            Animator.Tick();
            foreach (Coroutine c in s_Coroutines.ToArray()) if (!c.m_Done && c.m_Wait is WaitForEndOfFrame) c.Advance();
            foreach (KeyValuePair<Object, double> d in s_Destroys.ToArray())
                if (s_Time >= d.Value - Eps) { s_Destroys.Remove(d); DestroyNow(d.Key); }
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        /// <summary>Destroys every object (OnDisable and OnDestroy run, so static hooks let go) and restarts the clock, tweens, input and invokes.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in s_GameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Exceptions.Clear();
            DG.Tweening.DOTween.KillAll();
            Animator.s_Pending.Clear();
            Input.Clear();
            s_Frame = 0;
            s_Time = s_Unscaled = 0;
            Time.timeScale = 1f;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is GameObject || obj is Component) s_Destroys.Add(new KeyValuePair<Object, double>(obj, s_Time + t));
            else obj.m_Destroyed = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Disable(go);
                DestroyTree(go);
                Transform t = go.transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            else if (obj is Transform) Debug.LogError("Destroy ignored for the Transform of '" + obj.name + "': destroy its GameObject instead.");
            else if (obj is Component c)
            {
                c.ActiveChanged(false);
                c.m_Destroyed = true;
                c.OnEngineDestroy();
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Disable(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) if (c is Behaviour b && b.m_Live) { b.m_Live = false; b.OnEngineDisable(); }
            foreach (Transform child in go.transform.m_Children.ToArray()) if (child.gameObject.m_ActiveSelf) Disable(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
            foreach (Component c in go.m_Components.ToArray()) { c.m_Destroyed = true; c.OnEngineDestroy(); }
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
        }

        /// <summary>Finds a message method by name at any access level, most derived first.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (s_Messages.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo best = null;
            for (Type t = type; t != null && t != typeof(Object) && best == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && best == null) best = m;
            s_Messages[key] = best;
            return best;
        }

        internal static object SendLife(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            return m == null ? null : Call(b, m, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            if (args == null && m.GetParameters().Length == 1) args = new object[1];
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }
}
