// Stand-in for Unity's engine (UnityEngine): Instantiate's deep copy of an object tree with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree. Fields copied as Unity serializes them: for game classes the public or
    /// [SerializeField] fields, for the stand-ins' own classes every field; Object references inside the
    /// copied tree point at the copies; UnityEvents come out empty (listeners added in code are not copied);
    /// delegates and non-[Serializable] class objects keep the new component's own initial value.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject srcRoot = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool oldTemplate = EngineLoop.s_BuildingTemplate;
            EngineLoop.s_BuildingTemplate = true;
            GameObject root;
            try
            {
                root = CopyTree(srcRoot, null, map);
                root.name = srcRoot.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> kv in map)
                {
                    if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
                }
            }
            finally
            {
                EngineLoop.s_BuildingTemplate = oldTemplate;
            }
            root.m_Template = false;
            Transform t = root.transform;
            t.m_Parent = null;
            bool keepActive = root.m_ActiveSelf;
            root.m_ActiveSelf = false;
            if (parent != null) t.SetParent(parent, worldPositionStays);
            else EngineLoop.s_Roots.Add(root);
            root.SetActive(keepActive);
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.m_Template = false;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            RectTransform st = (RectTransform)src.transform, dt = (RectTransform)go.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta;
            dt.anchorMin = st.anchorMin;
            dt.anchorMax = st.anchorMax;
            if (parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                EngineLoop.Register(n);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
            }
            foreach (Transform ch in src.transform.m_Children) CopyTree(ch.gameObject, dt, map);
            return go;
        }

        /// <summary>The fields that an Instantiate copies (see class comment).</summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly == stubs || IsSerialized(f)) list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                object v = f.GetValue(src);
                if (TryCopy(v, f.FieldType, map, out object copy)) f.SetValue(dst, copy);
            }
        }

        private static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = null;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            // UnityEvent fields come out as fresh empty events, so listeners set in the inspector
            // are dropped as well, unlike Unity's Instantiate, which copies persistent listeners
            // and drops only those added in code.
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                if (v == null) return false;
                copy = Activator.CreateInstance(v.GetType(), true);
                return true;
            }
            if (v == null) return true;
            if (v is Object o)
            {
                copy = map.TryGetValue(o, out Object m) ? m : o;
                return true;
            }
            // A struct is copied as one value without walking its fields, so an Object reference
            // inside a serializable struct keeps pointing at the original, whereas Unity remaps
            // such references to the copies.
            if (type.IsValueType || v is string || type.IsEnum) { copy = v; return true; }
            if (v is Array arr)
            {
                Type et = type.GetElementType() ?? typeof(object);
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    if (TryCopy(arr.GetValue(i), et, map, out object e)) na.SetValue(e, i);
                }
                copy = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    nl.Add(TryCopy(item, et, map, out object e) ? e : null);
                }
                copy = nl;
                return true;
            }
            Type vt = v.GetType();
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                copy = Activator.CreateInstance(vt, true);
                CopyFields(v, copy, map);
                return true;
            }
            return false;
        }
    }
}
