// Stand-in for the Unity engine's GameObject, Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        // _keep: DontDestroyOnLoad root; _asset: a loaded prefab root (never active, no messages); _dying: being destroyed
        internal bool _activeSelf = true, _keep, _asset, _dying;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            _name = name;
            AddRaw(typeof(Transform));
            EngineLoop.Objects.Add(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && !_dying && _activeSelf && (_transform._parent == null ? !_asset : _transform._parent._go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Propagate();
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (var t in _transform._children.ToArray()) t._go.SetActiveRecursively(state);
            SetActive(state);
        }

        // Sends Awake/OnEnable/OnDisable after this object's activeInHierarchy changed.
        internal void Propagate()
        {
            foreach (var c in _components.ToArray()) (c as MonoBehaviour)?.Refresh();
            foreach (var t in _transform._children.ToArray()) if (t._go._activeSelf) t._go.Propagate();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Unity's AddComponent leaves null reference fields alone; this one also goes through
        /// Fill, so a new component's null GameObject and Component fields get child objects of
        /// their own.
        /// </summary>
        public Component AddComponent(Type componentType) => AddComponent(componentType, new List<Type>());

        // chain == null skips the serialized-field filling (a prefab loader wires the fields, then calls Fill itself).
        internal Component AddComponent(Type type, List<Type> chain)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0, chain);
            var c = AddRaw(type);
            if (chain != null) Fill(c, chain);
            (c as MonoBehaviour)?.Refresh();
            return c;
        }

        // Creates and attaches a component without messages; adding a RectTransform replaces the Transform.
        internal Component AddRaw(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type) && _transform != null && (type == typeof(Transform) || _transform is RectTransform)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            if (c is Transform t)
            {
                if (_transform != null) t.Take(_transform);
                if (_components.Count > 0) _components[0] = t; else _components.Add(t);
                _transform = t;
            }
            else _components.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.Behaviours.Add(mb);
            return c;
        }

        // Gives each null serialized field of a Component or GameObject type a new child holding it,
        // as a prefab would have wired it; types already being filled up the chain get nothing.
        internal static void Fill(Component c, List<Type> chain)
        {
            if (chain.Count >= 4) return;
            chain.Add(c.GetType());
            for (var t = c.GetType(); Array.IndexOf(_stops, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                    // Serialized events are never null in Unity: the serializer makes an empty one.
                    if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                    {
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                        continue;
                    }
                    var ft = f.FieldType == typeof(GameObject) ? f.FieldType : Concrete(f.FieldType);
                    if (ft == null || chain.Exists(x => f.FieldType.IsAssignableFrom(x))) continue;
                    var child = new GameObject(f.Name);
                    if (c.transform is RectTransform) child.AddRaw(typeof(RectTransform));
                    child.transform.SetParent(c.transform, false);
                    f.SetValue(c, ft == typeof(GameObject) ? child : (object)child.AddComponent(ft, chain));
                }
            chain.RemoveAt(chain.Count - 1);
        }

        static readonly Dictionary<Type, Type> _concrete = new Dictionary<Type, Type>();
        static Type Concrete(Type t)
        {
            if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t.ContainsGenericParameters) return null;
            if (!t.IsAbstract) return t;
            if (!_concrete.TryGetValue(t, out var r))
            {
                var found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(GameObject).Assembly || a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                    .SelectMany(Types).Where(x => !x.IsAbstract && !x.ContainsGenericParameters && t.IsAssignableFrom(x)).Take(2).ToList();
                _concrete[t] = r = found.Count == 1 ? found[0] : null;
            }
            return r;
        }
        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren<Component>(includeInactive).Where(type.IsInstanceOfType).ToArray();
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(_components.OfType<T>());
            foreach (var t in _transform._children) t._go.Collect(list, includeInactive);
        }
        /// <summary>
        /// The walk up the parents never checks activity, so inactive objects are searched too;
        /// Unity's GetComponentInParent&lt;T&gt;() skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t._go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            bool was = activeInHierarchy;
            _dying = true;
            if (was) Propagate();
            DestroyTree();
            _transform._parent?._children.Remove(_transform);
        }
        void DestroyTree()
        {
            _dying = true;
            foreach (var t in _transform._children.ToArray()) t._go.DestroyTree();
            foreach (var c in _components.ToArray()) c.DestroyNow();
            _destroyed = true;
            EngineLoop.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go.transform;

        public T GetComponent<T>() => _go.GetComponent<T>();
        public Component GetComponent(Type type) => _go.GetComponent(type);
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => _go.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            if (this is Transform && !_go._dying)
            {
                Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
                return;
            }
            _destroyed = true;
            if (!_go._dying) _go._components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }
        public bool isActiveAndEnabled => _enabled && _go.activeInHierarchy;
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        // World values follow the parent's position and rotation; scale is kept local.
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        /// <summary>
        /// A root always reports 0 here; in Unity a root's index is its place among the scene's
        /// root objects.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent._children.IndexOf(this);
        /// <summary>
        /// A root is left where it is here; Unity reorders root objects within the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            var list = _parent._children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent)) return;
            for (var t = parent; t != null; t = t._parent) if (ReferenceEquals(t, this)) return;
            var pos = position;
            var rot = rotation;
            bool was = _go.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (was != _go.activeInHierarchy) _go.Propagate();
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        // Takes the place of the Transform it replaces (used when a RectTransform is added).
        internal void Take(Transform old)
        {
            _parent = old._parent;
            _children.AddRange(old._children);
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            if (_parent != null) _parent._children[_parent._children.IndexOf(old)] = this;
            foreach (var c in _children) c._parent = this;
            old._destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        // Anchors are taken as centred, so the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
