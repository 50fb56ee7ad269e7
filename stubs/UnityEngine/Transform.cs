// Stand-in for the Unity engine's Transform: hierarchy and position/rotation/scale composition.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale of a GameObject, relative to its parent.</summary>
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        /// <summary>Local Euler angles as last set, so a set value reads back the same.</summary>
        internal Vector3 m_Euler = Vector3.zero;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            SetParentSilent(p, worldPositionStays);
            if (was != gameObject.activeInHierarchy) GameObject.SetTreeActive(gameObject, !was);
        }

        internal void SetParentSilent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Vector3 euler = eulerAngles;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            if (p == null || p.rotation == Quaternion.identity) m_Euler = euler;
            localScale = p == null ? scale : Div(scale, p.lossyScale);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; m_Euler = value.eulerAngles; } }
        public Vector3 localEulerAngles { get { return m_Euler; } set { m_Euler = value; m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            // With no rotated parent this returns the angles exactly as last set, so (0, 0, -90)
            // reads back as (0, 0, -90). Unity converts from the stored rotation and gives (0, 0,
            // 270).
            get { return m_Parent == null || m_Parent.rotation == Quaternion.identity ? m_Euler : rotation.eulerAngles; }
            set
            {
                rotation = Quaternion.Euler(value);
                if (m_Parent == null || m_Parent.rotation == Quaternion.identity) m_Euler = value;
            }
        }

        /// <summary>
        /// Local scales are multiplied componentwise up the chain and rotation is ignored. Unity
        /// derives lossyScale from the whole world matrix, so the results differ for a rotated
        /// child under a non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? q : m_Parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(m_LocalRotation) * (q - m_LocalPosition), m_LocalScale);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }
    }
}
