// Stand-in for the Unity engine (UnityEngine), which can't be had here: Instantiate's copying of objects and GameObject trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null)
            {
                srcGo = srcComp.go;
            }
            if (srcGo == null)
            {
                Object copy = (Object)CloneValue(original, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            Transform t = clone.transformRef;
            Transform st = srcGo.transformRef;
            if (!srcGo.isAsset)
            {
                t.localPos = st.position;
                t.localRot = st.rotation;
            }
            if (parent != null)
            {
                if (worldSpace && position == null)
                {
                    Vector3 p = t.localPos;
                    Quaternion r = t.localRot;
                    Vector3 s = st.lossyScale;
                    t.parentRef = parent;
                    parent.children.Add(t);
                    t.position = p;
                    t.rotation = r;
                    Vector3 ps = parent.lossyScale;
                    t.localScl = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
                }
                else
                {
                    t.localPos = st.localPos;
                    t.localRot = st.localRot;
                    t.parentRef = parent;
                    parent.children.Add(t);
                }
            }
            if (position != null)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            foreach (Transform x in t.SelfAndDescendants())
            {
                EngineHost.Register(x.go);
            }
            if (clone.activeInHierarchy)
            {
                EngineHost.RefreshTree(clone);
            }
            if (srcComp != null)
            {
                return (Object)map[srcComp];
            }
            return clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyShape(src, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            return root;
        }

        static GameObject CopyShape(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name, true);
            g.isAsset = false;
            g.activeSelfFlag = src.activeSelfFlag;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            Transform st = src.transformRef;
            if (st.GetType() != typeof(Transform))
            {
                EngineHost.AddComponent(g, st.GetType(), false);
            }
            Transform t = g.transformRef;
            map[st] = t;
            t.localPos = st.localPos;
            t.localRot = st.localRot;
            t.localScl = st.localScl;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));
            if (parent != null)
            {
                t.parentRef = parent;
                parent.children.Add(t);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children)
            {
                CopyShape(child.go, t, map, pairs);
            }
            foreach (Component c in g.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    EngineHost.AddBehaviour(mb);
                }
            }
            return g;
        }

        // The engine's serializer gives a new component an object for each serialized field of a [Serializable] class (a UnityEvent, say).
        internal static void CreateSerializableFields(Component c)
        {
            foreach (FieldInfo f in FieldsOf(c.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) == null && t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                    && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    f.SetValue(c, Activator.CreateInstance(t));
                }
            }
        }

        // Fields the engine would carry over: all of an engine type's own state, a script's serialized fields.
        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !engine || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour)
            {
                ((Behaviour)dst).enabledFlag = ((Behaviour)src).enabledFlag;
            }
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                object v = f.GetValue(src);
                if (Copyable(f.FieldType, v))
                {
                    f.SetValue(dst, CloneValue(v, map, false));
                }
            }
        }

        static bool Copyable(Type type, object v)
        {
            if (v == null || type.IsValueType || v is string || v is Object || type.IsArray)
            {
                return true;
            }
            Type vt = v.GetType();
            return vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)
                || vt.IsDefined(typeof(SerializableAttribute), false) || vt.Assembly == typeof(Object).Assembly;
        }

        static object CloneValue(object v, Dictionary<object, object> map, bool top)
        {
            // A null field stays null in the clone, while Unity's serializer gives a field of a
            // [Serializable] class a new object instead.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return v;
            }
            object mapped;
            // Through this map, two fields that share one plain object still share its copy;
            // Unity's serializer stores a [Serializable] class inline, so each field gets its own
            // copy.
            if (map.TryGetValue(v, out mapped))
            {
                return mapped;
            }
            if (v is Object && !top)
            {
                return v;
            }
            Type type = v.GetType();
            if (type.IsValueType)
            {
                return v;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                map[v] = copy;
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CloneValue(arr.GetValue(i), map, false), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (object item in (IList)v)
                {
                    copy.Add(CloneValue(item, map, false));
                }
                return copy;
            }
            if (!Copyable(type, v))
            {
                return v;
            }
            object obj = top || type.GetConstructor(Type.EmptyTypes) == null
                ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            map[v] = obj;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                // Every field not marked [NonSerialized] is copied, private ones included, whereas
                // Unity's serializer carries over only the public or [SerializeField] fields of a
                // [Serializable] class.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized)
                    {
                        continue;
                    }
                    object fv = f.GetValue(v);
                    f.SetValue(obj, typeof(Delegate).IsAssignableFrom(f.FieldType) ? fv : CloneValue(fv, map, false));
                }
            }
            Object o = obj as Object;
            if (o != null && top)
            {
                o.instanceId = Object.NewId();
                o.destroyed = false;
            }
            return obj;
        }
    }
}
