// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        // Every live object in creation order (Resources.FindObjectsOfTypeAll reads it).
        internal static readonly List<Object> Live = new List<Object>();
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public Object() => Live.Add(this);

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        [field: NonSerialized] public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().Name})";

        /// <summary>
        /// Destroy takes effect at once in this stub, unlike Unity, which defers destruction to the
        /// end of the current frame; in Unity the object still compares as live until then.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        // Acts at once: a GameObject goes with its components and children; a component only by itself.
        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject go: go.DestroyTree(); break;
                case Transform _: break;
                case Component c:
                    c.gameObject?.components.Remove(c);
                    c.Kill();
                    break;
                default: obj.destroyed = true; Live.Remove(obj); break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        // The live objects of a type, components only on active objects.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Live.OfType<T>().Where(o => !(o is Component c) || c.gameObject.activeInHierarchy).ToArray();

        /// <summary>
        /// Only a GameObject or a Component can be copied in this stub, and any other Object, such
        /// as a Material, throws; Unity clones such objects.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (!source) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>();
            GameObject copy = Cloner.Copy(source, map);
            copy.transform.SetParent(parent, worldPositionStays);
            GameObject.Sync(copy);
            return (T)map[original];
        }
    }

    // Instantiate's deep copy: objects, their components field by field, references inside remapped.
    internal static class Cloner
    {
        public static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var pairs = new List<(Component from, Component to)>();
            // The copies stay inactive until every field is in, so no Awake sees them half made.
            GameObject root = CopyTree(source, map, pairs);
            foreach (var kv in map)
                if (kv.Key is GameObject from) ((GameObject)kv.Value).activeSelf = from.activeSelf;
            // Every instance field that is not readonly and not marked NonSerialized is copied
            // here, private ones included, and lists or arrays of non-Object values are shared by
            // reference. Unity copies only serialized fields and gives the clone its own copies of
            // serialized collections.
            foreach (var (from, to) in pairs)
                for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
            return root;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            // The copy keeps the source's name in this stub, unlike Unity, which appends "(Clone)"
            // to the name of the instantiated root.
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            { layer = source.layer, activeSelf = false };
            map[source] = go;
            map[source.transform] = go.transform;
            pairs.Add((source.transform, go.transform));
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = go.Attach(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, map, pairs).transform.SetParent(go.transform, false);
            return go;
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out object copy): return copy;
                case UnityEventBase e: return e.Copy();
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList l when l.GetType().IsGenericType && typeof(Object).IsAssignableFrom(l.GetType().GetGenericArguments()[0]):
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l) list.Add(Remap(item, map));
                    return list;
                default: return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool keepOnLoad;
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            transform = (Transform)Attach(rect ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) Attach(t);
            Sync(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Sync(this);
        }

        // Makes a component without Awake (AddComponent and Instantiate wake it when due).
        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Behaviours.Add(mb);
            if (c is TextMesh && GetComponent<MeshRenderer>() is null) Attach(typeof(MeshRenderer));
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = Attach(componentType);
            Sync(this);
            return c;
        }

        // Awake on behaviours that became active in hierarchy, then OnEnable/OnDisable where the state changed.
        internal static void Sync(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) mb.Sync();
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t; t = t.parent)
                if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.components.OfType<T>());
            return found.ToArray();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            // This object's OnDestroy runs first, while its children are still there.
            foreach (Component c in components.ToList()) c.Kill();
            destroyed = true;
            Live.Remove(this);
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();

        internal virtual void Kill()
        {
            destroyed = true;
            Live.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; if (this is MonoBehaviour mb) mb.Sync(); }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly int startFrame = Time.frameCount;
        internal Coroutine waitFor;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledNow;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        // Runs up to its first yield at once, like the engine; the frame loop takes it on from there.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A coroutine starts here even when the object is inactive, whereas Unity refuses to
            // start it and logs an error.
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(this, co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
        }

        internal void Sync()
        {
            bool active = !destroyed && gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool want = active && enabled && awoken && !destroyed;
            if (want == enabledNow) return;
            enabledNow = want;
            if (!want) StopAllCoroutines();
            Engine.Call(this, want ? "OnEnable" : "OnDisable");
        }

        internal override void Kill()
        {
            if (destroyed) return;
            if (enabledNow) { enabledNow = false; Engine.Call(this, "OnDisable"); }
            StopAllCoroutines();
            if (awoken) Engine.Call(this, "OnDestroy");
            base.Kill();
            Engine.Behaviours.Remove(this);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> builtins = new Dictionary<string, Object>();

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live.OfType<T>().ToArray();

        // The engine's own resources: only its built-in font.
        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            if (path != "LegacyRuntime.ttf" || !typeof(T).IsAssignableFrom(typeof(Font)))
                throw new ArgumentException($"{path} is not a valid built-in resource.");
            if (!builtins.TryGetValue(path, out Object font) || !font)
                builtins[path] = font = new Font("LegacyRuntime");
            return (T)font;
        }
    }
}
