// Part of the plain stand-in for the Unity engine: UnityEngine.Object (Unity's null, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal int generation = Engine.generation;
        string m_Name = "";

        internal bool Alive { get { return !destroyed && generation == Engine.generation; } }

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }
        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Unity hashes an Object by its instance ID; this stub has no instance IDs and hashes the
        /// reference instead, which still stays fixed for the object's life.
        /// </summary>
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && !Alive;
        }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) { return Clone(original, null, false); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, true); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        static Object Clone(Object original, Transform parent, bool hasParent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = original.CloneAsset();
                copy.destroyed = false;
                copy.generation = Engine.generation;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var sources = Engine.Subtree(source);
            foreach (var s in sources)
            {
                var d = new GameObject(s.name, Engine.limbo, s.transform is RectTransform);
                d.m_active = s.m_active; d.tag = s.tag; d.layer = s.layer;
                map[s] = d;
                map[s.transform] = d.transform;
                if (s != source) d.transform.Attach((Transform)map[s.transform.m_parent]);
            }
            var pairs = new List<KeyValuePair<Component, Component>>();
            foreach (var s in sources)
            {
                var d = (GameObject)map[s];
                pairs.Add(new KeyValuePair<Component, Component>(s.transform, d.transform));
                foreach (var c in s.components)
                {
                    if (c is Transform) continue;
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.AttachComponent(n);
                    map[c] = n;
                    pairs.Add(new KeyValuePair<Component, Component>(c, n));
                }
            }
            foreach (var p in pairs) CopySerialized(p.Key, p.Value, map, 0);
            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            var rt = root.transform;
            if (!hasParent && source.transform.m_parent != null)
            {
                rt.m_LocalPosition = source.transform.position;
                rt.m_LocalRotation = source.transform.rotation;
            }
            var slot = Engine.building ?? (parent != null ? parent.gameObject.slot : Engine.ActiveSlot);
            if (parent != null) rt.SetParentCore(parent, false);
            Engine.RefreshTree(root, slot);
            return (Object)map[original];
        }

        // ---- Unity's serialization rules, used by Instantiate ----

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] fields, neither readonly nor [NonSerialized], of a class and its bases below Object, most derived first.
        internal static IEnumerable<FieldInfo> MarkedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        // The marked fields whose type Unity serializes.
        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            fields = MarkedFields(type).Where(f => IsSerializableType(f.FieldType)).ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static bool IsListType(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsListType(t))
            {
                if (t.IsArray && t.GetArrayRank() != 1) return false;
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                return !e.IsArray && !IsListType(e) && IsSerializableType(e);
            }
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            if (t.IsValueType && (t.Namespace ?? "").StartsWith("UnityEngine")) return true;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopySerialized(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (depth > 10) return null;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && IsListType(v.GetType()))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(CloneValue(e, map, depth + 1));
                return copy;
            }
            var n = Activator.CreateInstance(v.GetType(), true);
            CopySerialized(v, n, map, depth + 1);
            return n;
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// Unity applies this only to root objects and logs a warning otherwise; here any object or
        /// component moves its whole root tree into Engine.keep, unless that root belongs to a
        /// prefab slot.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(g)) return;
            var root = g.transform.root.gameObject;
            if (root.slot.kind == SceneSlot.PrefabKind) return;
            Engine.RefreshTree(root, Engine.keep);
        }

        // ---- Find ----

        internal static bool Findable(GameObject g) { return g.Alive && g.slot.Findable && g.activeInHierarchy; }

        static List<Object> FindAll(Type type, bool firstOnly)
        {
            var found = new List<Object>();
            foreach (var g in Engine.objects)
            {
                if (!Findable(g)) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (var c in g.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
                if (firstOnly && found.Count > 0) break;
            }
            return found;
        }

        public static Object FindObjectOfType(Type type) { return FindAll(type, true).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = FindAll(type, false);
            var array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
    }
}
