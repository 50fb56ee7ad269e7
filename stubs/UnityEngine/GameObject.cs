// Stand-in for the Unity engine's GameObject: components, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only DontRequireReceiver exists here, with Unity's value of 1. Unity also has
    /// RequireReceiver (0), which logs an error when no component handles the message, and
    /// SendMessage below ignores the option it is given.
    /// </summary>
    public enum SendMessageOptions { DontRequireReceiver = 1 }

    /// <summary>A scene object holding a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = (Transform)Attach(typeof(Transform));
            EngineLoop.s_GameObjects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) SetTreeActive(this, !was);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable through a subtree whose active-in-hierarchy state changed.</summary>
        internal static void SetTreeActive(GameObject go, bool on)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (!c.m_Destroyed && go.activeInHierarchy == on) c.ActiveChanged(on);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) SetTreeActive(child.gameObject, on);
        }

        /// <summary>Adds a component without sending it any message.</summary>
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.s_Behaviours.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            Component c = Attach(type);
            if (activeInHierarchy) c.ActiveChanged(true);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components) if (c is T t) list.Add(t);
            foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, includeInactive, list);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                MethodInfo m = EngineLoop.FindMessage(c.GetType(), methodName);
                if (m != null) EngineLoop.Call(c, m, null);
            }
        }
    }
}
