// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine {

    /// <summary>Root of engine objects; a destroyed object compares equal to null.</summary>
    public class Object {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, (position, rotation));

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj) {
            if (obj is not null) EngineLoop.pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj) {
            if (IsNull(obj) || obj is Transform) return;
            if (obj is GameObject g) g.DestroyNow();
            else if (obj is Component c) c.gameObject.Remove(c);
            else obj.destroyed = true;
        }

        /// <summary>Objects and components of active GameObjects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        /// <summary>Through the parameterless constructor of any access, else without a constructor call.</summary>
        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            Type.EmptyTypes)?.Invoke(null) ?? RuntimeHelpers.GetUninitializedObject(t);
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components) : this(name, new Transform()) {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, Transform transform) {
            this.name = name;
            Attach(transform);
            all.Add(this);
        }

        public Transform transform => (Transform) components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            EngineLoop.Changed(this, was);
        }

        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        /// <summary>Adds the RequireComponent types first; a RectTransform replaces the Transform.</summary>
        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform) && transform is not RectTransform) {
                var old = transform;
                var rect = new RectTransform();
                rect.localPosition = old.localPosition;
                rect.localRotation = old.localRotation;
                rect.localScale = old.localScale;
                rect.Replace(old);
                components[0] = rect;
                rect.gameObject = this;
                old.destroyed = true;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component) New(type);
            Attach(c);
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        internal void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            var found = new List<T>();
            void Collect(GameObject g) {
                if (!includeInactive && !g.activeInHierarchy) return;
                found.AddRange(g.components.OfType<T>());
                foreach (var child in g.transform.children) Collect(child.gameObject);
            }
            Collect(this);
            return found.ToArray();
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) {
            var found = new List<T>();
            for (var t = transform; t is not null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }

        internal void Remove(Component c) {
            EngineLoop.Unwake(c, activeInHierarchy);
            components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>OnDisable/OnDestroy, children too, then leaves the parent.</summary>
        internal void DestroyNow() {
            bool was = activeInHierarchy;
            foreach (var c in components.ToList()) EngineLoop.Unwake(c, was);
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            transform.parent?.children.Remove(transform);
            all.Remove(this);
            components.ForEach(c => c.destroyed = true);
            destroyed = true;
        }
    }

    public class Component : Object {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component {
        [SerializeField] bool disabled;

        /// <summary>Gates Start/Update; sends OnEnable/OnDisable on an awoken behaviour of an active object.</summary>
        public bool enabled {
            get => !disabled;
            set {
                if (disabled != value) return;
                disabled = !value;
                if (awoken && gameObject.activeInHierarchy) EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject => (T) CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) {
            var o = (ScriptableObject) New(type);
            EngineLoop.Send(o, "Awake");
            return o;
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its serialized fields, remapping references into the copy.</summary>
    static class Cloner {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Clone<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? pose) where T : Object {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) {
                var copy = (Object) Object.New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T) copy;
            }
            GameObject Build(GameObject s, Transform p) {
                var g = new GameObject(s.name, (Transform) Object.New(s.transform.GetType())) { active = s.active, tag = s.tag };
                map[s] = g;
                map[s.transform] = g.transform;
                if (p is not null) g.transform.Link(p);
                foreach (var c in s.components.Skip(1)) {
                    var n = (Component) Object.New(c.GetType());
                    g.Attach(n);
                    map[c] = n;
                }
                foreach (var child in s.transform.children) Build(child.gameObject, g.transform);
                return g;
            }
            var root = Build(source, null);
            foreach (var pair in map.ToList()) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (parent is not null) root.transform.Link(parent);
            else {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            if (pose is { } p) {
                root.transform.position = p.pos;
                root.transform.rotation = p.rot;
            }
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return (T) map[original];
        }

        /// <summary>Public or [SerializeField] instance fields, not [NonSerialized] or readonly, of a serializable type.</summary>
        internal static FieldInfo[] Fields(Type type) {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t is not null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                        && Serializable(f.FieldType)));
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t == typeof(UnityAction)
            || t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map) {
            switch (v) {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Delegate d: return d.Target is Object t && map.TryGetValue(t, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
                case string: return v;
                case Array a: {
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                    return r;
                }
                case IList l: {
                    var r = (IList) Activator.CreateInstance(v.GetType());
                    foreach (var e in l) r.Add(Copy(e, map));
                    return r;
                }
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum) return v;
            var c = type.IsValueType ? RuntimeHelpers.GetObjectValue(v) : Object.New(type);
            CopyFields(v, c, map);
            return c;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SelectionBaseAttribute : Attribute { }

}

namespace UnityEngine.Serialization {

    public sealed class FormerlySerializedAsAttribute : System.Attribute { }

}
