// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform) and
// coroutines: only the members src/ calls, plus what the start and the tests need to build scenes.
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
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, null, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Cloner.Clone(original, parent, null, worldPositionStays);
        /// <summary>
        /// The rotation argument is ignored here, so the copy keeps the original's rotation. Unity
        /// applies the given rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Cloner.Clone(original, null, position, false);

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) { if (!(obj is null)) Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here a child marks its whole root hierarchy to be kept. Unity only keeps root
            // objects and logs a warning when given a child.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag. Unity throws when a tag is set that is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool keptOnLoad;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            asset = asAsset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return MakeRect();
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!Engine.loading && !asset && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        // A UI object's transform is a RectTransform: it takes the plain transform's place.
        RectTransform MakeRect()
        {
            if (transform is RectTransform r) return r;
            var rect = new RectTransform();
            rect.CopyHierarchy(transform);
            components[components.IndexOf(transform)] = rect;
            rect.gameObject = this;
            transform.destroyed = true;
            transform = rect;
            return rect;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) foreach (var mb in Engine.Behaviours(this)) mb.coroutines.Clear();
            if (!was && activeInHierarchy && !Engine.loading && !asset) Engine.AwakeTree(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Runs at once up to the first yield, then resumes every frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine };
            coroutines.Add(co);
            Engine.Step(this, co);
            return co;
        }

    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            // World position is just the sum of local positions up the chain. Parent rotation and
            // scale are ignored, unlike in Unity.
            get => parentT is null ? localPos : parentT.position + localPos;
            set => localPos = parentT is null ? value : value - parentT.position;
        }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children match by name. Unity's Transform.Find also accepts a path such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        /// <summary>
        /// The x and y arguments are ignored, and z is added straight to the quaternion's z
        /// component. Unity rotates by all three as Euler angles in degrees.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.z += z;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            // A child of a prefab is part of the prefab, not of the scene.
            if (p != null && p.gameObject.asset && !gameObject.asset) Engine.MakeAsset(gameObject);
        }

        internal void CopyHierarchy(Transform from)
        {
            localPos = from.localPos; localScale = from.localScale; rotation = from.rotation;
            parentT = from.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(from)] = this;
            children.AddRange(from.children);
            foreach (var c in children) c.parentT = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMax;
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPos.x, localPos.y);
            // anchoredPosition is the local position itself, with anchors and pivot ignored. In
            // Unity it is measured from the anchor reference point.
            set => localPos = new Vector3(value.x, value.y, localPos.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    // Object.Instantiate: copies a whole hierarchy with its components; every reference inside the
    // copy that pointed into the original points at the copy.
    static class Cloner
    {
        public static T Clone<T>(T original, Transform parent, Vector3? position, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool asAsset = parent != null && parent.gameObject.asset;
            GameObject copy = CopyTree(source, map, asAsset);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
                if (worldPositionStays) copy.transform.position = source.transform.position;
            }
            else copy.transform.localPos = source.transform.position;
            if (position.HasValue) copy.transform.position = position.Value;
            if (!asAsset && !Engine.loading && copy.activeInHierarchy) Engine.AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool asAsset)
        {
            var go = new GameObject(src.name, asAsset) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component nc;
                if (c is Transform t)
                {
                    if (t is RectTransform rt) { go.AddComponent<RectTransform>(); go.GetComponent<RectTransform>().sizeDelta = rt.sizeDelta; go.GetComponent<RectTransform>().offsetMax = rt.offsetMax; }
                    nc = go.transform;
                    nc.transform.localPos = t.localPos; nc.transform.localScale = t.localScale; nc.transform.rotation = t.rotation;
                }
                else { nc = (Component)Activator.CreateInstance(c.GetType(), true); go.Attach(nc); }
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CopyTree(child.gameObject, map, asAsset);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        // Scripts copy their serialized fields (public or [SerializeField]); engine components copy all of theirs.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool script = t.Assembly != typeof(Component).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                    return na;
                case IList list when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) nl.Add(Remap(item, map));
                    return nl;
                default: return value;
            }
        }
    }
}
