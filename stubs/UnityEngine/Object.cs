// Stand-in for the Unity engine's base Object: destroyed-equals-null, Destroy, Instantiate, FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject._name : _name; }
            set { if (this is Component c) c.gameObject._name = value; else _name = value; }
        }

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static implicit operator bool(Object exists) => exists != null;
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x._destroyed, yNull = (object)y == null || y._destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);

        // Destroy takes effect at the end of the frame, as in Unity; DestroyImmediate at once.
        public static void Destroy(Object obj) { if (obj != null) EngineLoop.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) obj.DestroyNow(); }
        internal virtual void DestroyNow() { _destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null) go.transform.root.gameObject._keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineLoop.Objects)
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) return g;
                var c = go.GetComponent<T>();
                if ((object)c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Only components are searched, so asking for typeof(GameObject) gives an empty array
        /// here, whereas Unity returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineLoop.Objects.ToArray())
                if (go.activeInHierarchy) foreach (var c in go.GetComponents<Component>()) if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
        public static Object Instantiate(Object original) => Clone(original, null, null, default);

        // Copies the whole hierarchy; references into the source hierarchy are re-pointed at the clones.
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)src == null)
            {
                // An object that is neither a GameObject nor a Component is copied shallowly here,
                // so its lists, arrays and nested objects are shared with the original, unlike
                // Unity, which copies the serialized data into the new instance.
                var copy = (Object)original.MemberwiseClone();
                copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, parent, map);
            root._name = src._name + "(Clone)";
            if (position != null)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation;
            }
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
            foreach (var clone in new List<Object>(map.Values))
                if (clone is Component c) GameObject.Fill(c, new List<Type>());
            if (root.activeInHierarchy) root.Propagate();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src._name) { _activeSelf = false };
            go.transform.SetParent(parent, false);
            map[src] = go;
            foreach (var sc in src._components)
            {
                var c = go.AddRaw(sc.GetType());
                if (sc is Transform st)
                {
                    var t = (Transform)c;
                    t.localPosition = st.localPosition;
                    t.localRotation = st.localRotation;
                    t.localScale = st.localScale;
                }
                else if (sc is Behaviour b) ((Behaviour)c)._enabled = b._enabled;
                map[sc] = c;
            }
            foreach (var child in src.transform._children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            go._activeSelf = src._activeSelf;
            return go;
        }

        internal static readonly Type[] _stops = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Transform), typeof(Object), typeof(object) };
        static readonly MethodInfo _memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static bool IsSerialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false);

        // Engine types copy every field; project types only the fields Unity serializes (others keep their initial values).
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; Array.IndexOf(_stops, t) < 0; t = t.BaseType)
            {
                bool all = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((all || IsSerialized(f)) && CopyValue(f.GetValue(src), map, all, depth, out var v)) f.SetValue(dst, v);
            }
        }

        static bool CopyValue(object v, Dictionary<Object, Object> map, bool all, int depth, out object r)
        {
            r = v;
            var t = v?.GetType();
            // A null field stays null in the copy here, whereas Unity gives a serialized field of
            // a custom [Serializable] class a new instance, since such fields are never serialized
            // as null.
            if (v == null || v is string || t.IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
            if (v is Delegate) return false;
            if (v is Events.UnityEventBase ev)
            {
                var copy = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                foreach (var (target, method) in ev._persistent) copy._persistent.Add((map.TryGetValue(target, out var to) ? to : target, method));
                r = copy;
                return true;
            }
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (a.Rank == 1 && !t.GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) if (CopyValue(a.GetValue(i), map, all, depth, out var e)) n.SetValue(e, i);
                r = n;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                // Elements that CopyValue turns down, such as those of a class that is not
                // [Serializable], stay in the copied list as shared references here, while Unity
                // does not serialize such elements at all.
                foreach (var e in (IList)v) n.Add(CopyValue(e, map, all, depth, out var x) ? x : e);
                r = n;
                return true;
            }
            // Nested [Serializable] objects are copied only eight levels deep here; deeper ones
            // stay shared for engine types and keep their initial values for project types, while
            // Unity's serialization depth limit is ten levels.
            if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && !(t.Namespace ?? "").StartsWith("System"))
            {
                r = _memberwise.Invoke(v, null);
                CopyFields(v, r, t, map, depth + 1);
                return true;
            }
            return all;
        }
    }
}
