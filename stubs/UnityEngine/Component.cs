// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        /// <summary>Engine hook: the GameObject became active or inactive in the hierarchy.</summary>
        internal virtual void ActiveChanged(bool on) { }
        internal virtual void OnEngineDestroy() { }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken, m_Live;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!m_Awoken || !m_GameObject.activeInHierarchy) return;
                if (value && !m_Live) { m_Live = true; OnEngineEnable(); }
                else if (!value && m_Live) { m_Live = false; OnEngineDisable(); }
            }
        }

        public bool isActiveAndEnabled { get { return m_Live; } }

        internal override void ActiveChanged(bool on)
        {
            if (on)
            {
                if (!m_Awoken) { m_Awoken = true; OnEngineAwake(); }
                if (m_Enabled && !m_Live && !m_Destroyed && m_GameObject.activeInHierarchy) { m_Live = true; OnEngineEnable(); }
            }
            else if (m_Live) { m_Live = false; OnEngineDisable(); }
        }

        internal virtual void OnEngineAwake() { }
        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineDisable() { }
    }

    /// <summary>Base of the game's scripts; message methods are found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        internal override void OnEngineAwake() { EngineLoop.SendLife(this, "Awake"); }
        internal override void OnEngineEnable() { EngineLoop.SendLife(this, "OnEnable"); }
        internal override void OnEngineDisable() { EngineLoop.SendLife(this, "OnDisable"); }

        internal override void ActiveChanged(bool on)
        {
            base.ActiveChanged(on);
            if (!on) { StopAllCoroutines(); CancelInvoke(); }
        }

        internal override void OnEngineDestroy()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (m_Awoken) EngineLoop.SendLife(this, "OnDestroy");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine on '" + name + "' ignored: its GameObject is inactive.");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineLoop.s_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() { foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray()) if (c.m_Owner == this) c.Stop(); }

        public void Invoke(string methodName, float time) { EngineLoop.s_Invokes.Add(new EngineLoop.Invocation { m_Owner = this, m_Method = methodName, m_Due = EngineLoop.s_Time + time, m_Frame = EngineLoop.s_Frame }); }
        public void CancelInvoke() { EngineLoop.s_Invokes.RemoveAll(i => i.m_Owner == this); }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine; nested IEnumerators run on its stack.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal object m_Wait;
        internal double m_WaitTime;
        internal int m_WaitFrame;
        internal bool m_Done;
        internal Coroutine m_Waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Add(routine);
        }

        internal void Stop() { m_Done = true; }

        /// <summary>Runs the routine until it yields something that waits.</summary>
        internal void Advance()
        {
            m_Wait = null;
            while (!m_Done)
            {
                IEnumerator top = m_Stack[m_Stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineLoop.Report(e); Finish(); return; }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.RemoveAt(m_Stack.Count - 1);
                    if (m_Stack.Count == 0) { Finish(); return; }
                    continue;
                }
                object y = top.Current;
                m_WaitFrame = EngineLoop.s_Frame;
                if (y is CustomYieldInstruction cy) { if (!cy.keepWaiting) continue; m_Wait = cy; return; }
                if (y is IEnumerator inner) { m_Stack.Add(inner); continue; }
                if (y is Coroutine co) { if (co.m_Done) continue; co.m_Waiter = this; m_Wait = co; return; }
                if (y is WaitForSeconds w) { m_WaitTime = EngineLoop.s_Time + w.m_Seconds; m_Wait = w; return; }
                m_Wait = y is WaitForEndOfFrame ? y : null;
                return;
            }
        }

        void Finish()
        {
            m_Done = true;
            Coroutine w = m_Waiter;
            if (w != null && !w.m_Done && w.m_Wait == this) w.Advance();
        }

        /// <summary>True when the thing waited for has come (polled once a frame).</summary>
        internal bool Ready()
        {
            if (m_Wait == null) return EngineLoop.s_Frame > m_WaitFrame;
            if (m_Wait is WaitForSeconds) return EngineLoop.s_Frame > m_WaitFrame && EngineLoop.s_Time >= m_WaitTime - EngineLoop.Eps;
            if (m_Wait is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (m_Wait is Coroutine co) return co.m_Done;
            return false;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unlike Unity's CustomYieldInstruction, which implements IEnumerator with MoveNext returning
    /// keepWaiting, this one is not an IEnumerator, so it can only be yielded from a coroutine and
    /// cannot be iterated or passed to StartCoroutine.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
}
