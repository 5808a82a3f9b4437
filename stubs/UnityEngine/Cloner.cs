// Stand-in for the Unity engine's object serialisation as Instantiate and prefabs use it (UnityEngine), not the
// engine. Instantiate copies a hierarchy: each GameObject, its TRS and active flag, each component with its
// serialized fields (public or [SerializeField], not static/readonly/[NonSerialized]; every field for the engine's
// own component types, for the assemblies in PlayerLoop.CopyAllFieldsOf (NGUI: its state lives in private fields)
// and for plain [Serializable] classes such as NGUI's EventDelegate); references to objects inside the copied hierarchy point at the copies; [Serializable]
// plain classes, arrays and List<T> are copied deeply; other fields keep the new component's constructor values.
// Fill stands in for an editor-wired prefab: each unset serialized field of a GameObject/Component type gets a
// blank child object (named after the field) carrying that component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static int s_iSuspendFill;
        static int s_iFillDepth;
        static readonly List<Type> s_vFillChain = new List<Type>();
        const int MaxFillDepth = 6;
        static readonly Assembly s_vEngine = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> s_vFieldCache = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The fields Unity would serialize for this type (engine types: all own instance fields).</summary>
        internal static List<FieldInfo> SerializedFields(Type t)
        {
            List<FieldInfo> v;
            if (s_vFieldCache.TryGetValue(t, out v)) return v;
            v = new List<FieldInfo>();
            for (Type tt = t; tt != null && tt != typeof(object) && tt != typeof(Object) && tt != typeof(Component)
                 && tt != typeof(Behaviour) && tt != typeof(MonoBehaviour) && tt != typeof(Transform); tt = tt.BaseType)
            {
                // The engine's own types and plain [Serializable] classes (not components): every field.
                bool bEngine = tt.Assembly == s_vEngine || !typeof(Object).IsAssignableFrom(t)
                    || PlayerLoop.CopyAllFieldsOf.Contains(tt.Assembly.GetName().Name);
                foreach (FieldInfo f in tt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!bEngine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    v.Add(f);
                }
            }
            s_vFieldCache[t] = v;
            return v;
        }

        // ------------------------------------------------------------------ Instantiate
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp != null) srcGo = srcComp.gameObject;
            if (srcGo == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // Fill is held off for the whole copy, so a new component's still-empty reference
            // fields get no blank children before CopyFields sets them; Unity's Instantiate adds
            // no objects of its own.
            s_iSuspendFill++;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> kv in new List<KeyValuePair<Object, Object>>(map))
                {
                    Component sc = kv.Key as Component;
                    if (sc == null || sc is Transform) continue;
                    CopyFields(sc, kv.Value, map);
                }
            }
            finally { s_iSuspendFill--; }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (Object o in map.Values)
            {
                Component c = o as Component;
                if (c != null) c.m_bFilled = true;
            }
            if (root.activeInHierarchy) PlayerLoop.OnActiveChanged(root, true);
            if (srcComp != null) return map[srcComp];
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.m_bActiveSelf = src.m_bActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform t = go.transform, st = src.transform;
            t.m_vLocalPosition = st.m_vLocalPosition;
            t.m_vLocalRotation = st.m_vLocalRotation;
            t.m_vLocalScale = st.m_vLocalScale;
            if (parent != null) { t.m_vParent = parent; parent.m_vChildren.Add(t); }
            foreach (Component sc in src.m_vComponents.ToArray())
            {
                if (sc is Transform || sc.m_bDestroyed) continue;
                Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.m_vGameObject = go;
                go.m_vComponents.Add(c);
                Behaviour sb = sc as Behaviour;
                if (sb != null) ((Behaviour)c).m_bEnabled = sb.m_bEnabled;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) PlayerLoop.RegisterBehaviour(mb);
                map[sc] = c;
            }
            foreach (Transform sc in st.m_vChildren.ToArray())
                if (!sc.m_bDestroyed) CloneTree(sc.gameObject, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                bool bSet;
                object v = CloneValue(f.GetValue(src), f.FieldType, map, 0, out bSet);
                if (bSet) f.SetValue(dst, v);
            }
        }

        static object CloneValue(object v, Type ft, Dictionary<Object, Object> map, int depth, out bool bSet)
        {
            bSet = true;
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Delegate || depth > 8) { bSet = false; return null; }
            if (IsBcl(t) && !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (v is IDictionary) { bSet = false; return null; }
                // A library value such as a cached MethodInfo is shared by the original and the
                // copy; Unity does not serialize such fields, so its copy keeps the constructor
                // value.
                return v; // e.g. a cached MethodInfo: shared
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) { bool b; object e = CloneValue(arr.GetValue(i), et, map, depth + 1, out b); if (b) na.SetValue(e, i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { bool b; object ce = CloneValue(e, et, map, depth + 1, out b); nl.Add(b ? ce : null); }
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IDictionary) && !(v is ICollection))
            {
                object n;
                try { n = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { n = FormatterServices.GetUninitializedObject(t); }
                foreach (FieldInfo f in SerializedFields(t))
                {
                    bool b;
                    object fv = CloneValue(f.GetValue(v), f.FieldType, map, depth + 1, out b);
                    if (b) f.SetValue(n, fv);
                }
                return n;
            }
            bSet = false;
            return null;
        }

        static bool IsBcl(Type t)
        {
            string n = t.Assembly.GetName().Name;
            return n == "mscorlib" || n == "System" || n.StartsWith("System.") || n == "netstandard";
        }

        /// <summary>Instantiate of a non-GameObject asset (Material, Texture, ...): a copy of its fields.</summary>
        static Object CloneAsset(Object original)
        {
            Object n = (Object)Activator.CreateInstance(original.GetType(), true);
            n.name = original.name + "(Clone)";
            CopyFields(original, n, new Dictionary<Object, Object>());
            return n;
        }

        // ------------------------------------------------------------------ Fill
        /// <summary>Gives each unset serialized GameObject/Component field of c a blank child named after the field.</summary>
        internal static void Fill(Component c)
        {
            c.m_bFilled = true;
            if (s_iSuspendFill > 0 || s_iFillDepth >= MaxFillDepth) return;
            Type t = c.GetType();
            string sAsm = t.Assembly.GetName().Name;
            // Unity leaves unset references null. Fill skips engine and NGUI types, fields
            // declared in NGUI or marked HideInInspector, and component types related to the
            // component itself or to one being filled further up, and it stops after six nested
            // fills.
            if (t.Assembly == s_vEngine || sAsm == "NGUI") return;
            foreach (FieldInfo f in SerializedFields(t))
            {
                Type ft = f.FieldType;
                string sDeclAsm = f.DeclaringType.Assembly.GetName().Name;
                if (sDeclAsm == "NGUI" || f.IsDefined(typeof(HideInInspector), false)) continue;
                bool bGo = ft == typeof(GameObject);
                if (!bGo && !(typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)) continue;
                if (!bGo && (ft.IsAssignableFrom(t) || t.IsAssignableFrom(ft))) continue; // no self-typed chains
                if (!bGo && s_vFillChain.Exists(x => ft.IsAssignableFrom(x) || x.IsAssignableFrom(ft))) continue; // no A->B->A chains
                if (!Object.IsNull(f.GetValue(c) as Object)) continue;
                s_iFillDepth++;
                s_vFillChain.Add(t);
                try
                {
                    GameObject child = new GameObject(f.Name, c.gameObject.m_bAsset);
                    child.transform.SetParent(c.transform, false);
                    if (bGo) f.SetValue(c, child);
                    else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
                    else f.SetValue(c, child.AddComponent(ft));
                }
                catch (Exception ex) { Debug.LogWarning("Fill " + t.Name + "." + f.Name + ": " + ex.Message); }
                finally { s_iFillDepth--; s_vFillChain.RemoveAt(s_vFillChain.Count - 1); }
            }
        }
    }
}
