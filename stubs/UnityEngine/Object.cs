// Stand-in for the Unity engine's Object base class: names, identity, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        static int s_NextId;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] int m_Id = ++s_NextId;
        string m_Name = "";

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        public override int GetHashCode() { return m_Id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && o == null) return false;
            return Compare(this, o);
        }

        static bool Compare(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (bn) return a.m_Destroyed;
            if (an) return b.m_Destroyed;
            return a.m_Id == b.m_Id;
        }

        public static bool operator ==(Object a, Object b) { return Compare(a, b); }
        public static bool operator !=(Object a, Object b) { return !Compare(a, b); }
        public static implicit operator bool(Object o) { return !Compare(o, null); }

        public static void Destroy(Object obj, float t = 0f) { if ((object)obj != null) EngineLoop.ScheduleDestroy(obj, t); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

        /// <summary>
        /// Only components are collected. Asking for GameObject therefore returns an empty array in
        /// this stub, while Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineLoop.s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        /// <summary>Clones a whole hierarchy (or a plain asset), pointing internal references at the clones.</summary>
        static Object Clone(Object original, Transform parent)
        {
            GameObject root = original is Component oc ? oc.gameObject : original as GameObject;
            if (root == null)
            {
                // A plain asset gets a shallow memberwise copy that shares every reference-type
                // field with the original. Unity instead copies an asset's serialized data.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Id = ++s_NextId;
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject clone = CloneTree(root, null, map, pairs);
            clone.name = root.name + "(Clone)";
            Transform ct = clone.transform, rt = root.transform;
            ct.m_LocalPosition = rt.position;
            ct.m_LocalRotation = rt.rotation;
            ct.m_Euler = rt.eulerAngles;
            for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
            if (parent != null) ct.SetParentSilent(parent, false);
            if (clone.activeInHierarchy) GameObject.SetTreeActive(clone, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            t.m_Euler = st.m_Euler;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform) continue;
                Component n = go.Attach(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform child in st.m_Children.ToArray()) CloneTree(child.gameObject, t, map, pairs);
            return go;
        }

        static readonly Type[] s_EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Private fields without SerializeField are copied too. Unity copies only serialized
            // fields and leaves the others at the values their initializers give.
            for (Type type = src.GetType(); Array.IndexOf(s_EngineBases, type) < 0; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(dst, Remap(f.GetValue(src), map, true));
        }

        static object Remap(object value, Dictionary<Object, Object> map, bool deep)
        {
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (!deep || value == null) return value;
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map, false), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) copy.Add(Remap(e, map, false));
                return copy;
            }
            // Any other reference value, such as an instance of a serializable class or a
            // dictionary, is shared with the original. Unity would give the clone its own copy of
            // serializable class instances and would not carry dictionaries over.
            return value;
        }
    }
}
