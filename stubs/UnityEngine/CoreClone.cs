// Stand-in for UnityEngine (Unity engine): Instantiate's deep copy and Unity's field-serialization rules.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Clone
    {
        private static readonly Dictionary<Type, bool> serTypes = new Dictionary<Type, bool>();
        private static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Unity-serializable field types
        internal static bool Ser(Type t)
        {
            if (serTypes.TryGetValue(t, out bool r)) return r;
            serTypes[t] = false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) r = true;
            else if (t.IsArray) r = t.GetArrayRank() == 1 && Elem(t.GetElementType());
            else if (IsList(t)) r = Elem(t.GetGenericArguments()[0]);
            else if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericParameter) r = false;
            else if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) r = true;
            else r = (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly;
            return serTypes[t] = r;
        }

        private static bool Elem(Type t) => !t.IsArray && !IsList(t) && Ser(t);

        internal static List<FieldInfo> Fields(Type type)
        {
            if (fields.TryGetValue(type, out List<FieldInfo> l)) return l;
            l = new List<FieldInfo>();
            var chain = new List<Type>();
            for (Type x = type; x != null && x != typeof(Object) && x != typeof(object) && x != typeof(ValueType); x = x.BaseType) chain.Insert(0, x);
            foreach (Type x in chain)
                foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Ser(f.FieldType))
                        l.Add(f);
            return fields[type] = l;
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static Object Copy(Object original, Transform parent, bool posRot, Vector3 pos, Quaternion rot)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object o = (Object)New(original.GetType());
                map[original] = o;
                CopyFields(original, o, map);
                o.objName = original.objName + "(Clone)";
                return o;
            }
            GameObject root = null;
            Engine.Build(() =>
            {
                root = CopyGo(src, map);
                root.objName = src.objName + "(Clone)";
                foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
                if (parent != null) root.tr.SetParent(parent, false);
                if (posRot) root.tr.SetPositionAndRotation(pos, rot);
            });
            return map[original];
        }

        private static GameObject CopyGo(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.objName) { layer = src.layer, tag = src.tag };
            if (src.tr is RectTransform) g.tr.Become(new RectTransform());
            if (!src.activeSelf) g.SetActive(false);
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (Component c in src.comps)
                if (!(c is Transform) && !c.destroyed) map[c] = g.AddRaw(c.GetType());
            foreach (Transform ch in src.tr.children)
            {
                Transform t = CopyGo(ch.go, map).tr;
                t.par = g.tr;
                g.tr.children.Add(t);
            }
            return g;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), map, depth));
        }

        private static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy, whereas Unity's serializer turns a null array
            // or list into an empty one and a null plain serializable object into a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth), i);
                return n;
            }
            if (IsList(t))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Value(e, map, depth));
                return n;
            }
            if (depth > 10) return null;
            // The copy takes the value's runtime type and all its fields, whereas Unity's
            // serializer builds the field's declared type, so a derived instance loses its extra
            // fields there.
            object c = t.IsValueType ? v : New(t);
            CopyFields(v, c, map, depth + 1);
            return c;
        }
    }
}
