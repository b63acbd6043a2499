// Stand-in for Unity's Instantiate copying: clones a hierarchy, copies serialized fields and
// remaps references that point inside the original hierarchy into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;
        static readonly object Skip = new object();

        internal static Object Of(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = Structure(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, s.GetType(), map, 0);
            var t = root.tr;
            if (parent != null) { t.parentTr = parent; parent.children.Add(t); }
            if (pos != null) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (parent == null || worldSpace) { t.position = src.tr.position; t.rotation = src.tr.rotation; }
            foreach (var (_, d) in pairs) if (!d.destroyed) d.Created();
            return map[original];
        }

        static GameObject Structure(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(true) { name = src.name, layer = src.layer, tag = src.tag, selfActive = src.selfActive };
            EngineHost.objects.Add(g);
            map[src] = g;
            foreach (var c in src.components)
            {
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                if (d is Transform t) { g.tr = t; t.CopyFrom((Transform)c); }
                if (d is Behaviour b) b.on = ((Behaviour)c).on;
                g.Attach(d);
                map[c] = d;
                if (!(d is Transform)) pairs.Add((c, d));
            }
            foreach (var ch in src.tr.children)
            {
                var cg = Structure(ch.go, map, pairs);
                cg.tr.parentTr = g.tr; g.tr.children.Add(cg.tr);
            }
            return g;
        }

        /// <summary>Engine types copy all their state; game types their public and [SerializeField] fields.</summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    bool engine = t.Assembly == Engine;
                    if (!engine && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    if (f.IsLiteral) continue;
                    var v = Value(f.GetValue(src), map, depth, engine);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        static bool Serializable(Type t) => t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);

        static object Value(object v, Dictionary<Object, Object> map, int depth, bool engine)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsValueType || v is string) return v;
            // Unity's serializer stores no delegate fields, so a delegate held in a script's
            // public field is not carried over to a Unity clone; here it is copied, and its
            // targets inside the hierarchy are swapped for their clones.
            if (v is Delegate dl) // listeners wired to objects inside the prefab go to their clones (as persistent listeners do)
                return Delegate.Combine(dl.GetInvocationList().Select(d => d.Target is Object t && map.TryGetValue(t, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d).ToArray());
            if (depth > 10) return engine ? v : Skip;
            if (v is Array a)
            {
                var r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = Value(a.GetValue(i), map, depth + 1, engine); r.SetValue(e == Skip ? null : e, i); }
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) { var e = Value(x, map, depth + 1, engine); r.Add(e == Skip ? null : e); }
                return r;
            }
            if (Serializable(type))
            {
                var r = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, r, type, map, depth + 1);
                return r;
            }
            return engine ? v : Skip;
        }
    }
}
