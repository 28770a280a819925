// Stand-in for the engine: its object model, scene and frame loop, written from how src/ calls them,
// plus the host side (Host) that the example program and the tests use to build a scene and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Host.Copy(source, null, map);
            // Every instance field of a copied script is carried over, private ones included, with
            // references into the copied object remapped; Unity copies only serialized fields.
            foreach (var pair in map)
                if (pair.Key is Component component && !(component is Transform))
                    for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                        if (type != typeof(MonoBehaviour))
                            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                field.SetValue(pair.Value, Host.Remap(field.GetValue(component), map));
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Wake(clone);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Host.destroys.Add((Time.time + t, obj));
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag; Unity throws on setting a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is sent here. Unity also calls OnEnable and OnDisable when an object is
        /// switched on or off, which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour)
                Host.Wake(this);
            return component;
        }

        /// <summary>
        /// A message that no script takes is dropped silently; Unity by default logs an error when
        /// no receiver exists.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
                Host.Call(script, methodName, value);
        }

        /// <summary>
        /// An undefined tag simply finds nothing here, while Unity throws for a tag not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(g => g.tag == tag).ToArray();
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

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // The stand-in's rotation keeps Euler angles, and a child's rotation is its own.
        public Quaternion rotation { get => new Quaternion { euler = localEulerAngles }; set => localEulerAngles = value.euler; }

        public Vector3 forward
        {
            get
            {
                double pitch = localEulerAngles.x * Math.PI / 180, yaw = localEulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                Host.Detach(gameObject);
                parentTransform = value;
                if (value == null)
                    Host.roots.Add(gameObject);
                else
                    value.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The angles are simply added. Unity composes the turn in local space, which can differ
        /// once the object is already turned.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            localEulerAngles = new Vector3((float)(Math.Atan2(-d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    /// <summary>The host side: builds a scene, runs frames with the player's input, and reports a quit.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(float at, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<(float at, Object obj)> destroys = new List<(float, Object)>();
        internal static bool reload;
        static bool loading;
        static float physicsTime;
        static Action builder;

        /// <summary>Set by Application.Quit: the run is over.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>The file that PlayerPrefs keeps its values in.</summary>
        public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Open(value); }

        /// <summary>The active objects of the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects => roots.ToArray().SelectMany(Walk);

        static IEnumerable<GameObject> Walk(GameObject go) => go.activeSelf && !go.destroyed
            ? new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Walk(c.gameObject)))
            : Enumerable.Empty<GameObject>();

        /// <summary>Tears the scene down, builds it with the builder, then wakes it. Objects the builder
        /// passes to Prefab stay out of the scene.</summary>
        public static void Load(Action build)
        {
            builder = build;
            foreach (var go in roots.ToArray())
                Remove(go);
            invokes.Clear();
            destroys.Clear();
            HasQuit = false;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in roots.ToArray())
                Wake(go);
        }

        public static GameObject Prefab(GameObject go)
        {
            Detach(go);
            return go;
        }

        /// <summary>Runs one frame of the given length, with the given input held for it.</summary>
        public static void Frame(float seconds, FrameInput input = null)
        {
            if (reload)
            {
                reload = false;
                Load(builder);
            }
            Input.now = input ?? new FrameInput();
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var components = Objects.SelectMany(g => g.components).ToArray();
            var scripts = components.OfType<MonoBehaviour>().ToArray();
            var bodies = components.OfType<Rigidbody>().ToArray();
            float frameTime = Time.deltaTime;
            // Scripts not yet started skip FixedUpdate, so in its first frame a script gets Start
            // and Update but no FixedUpdate; Unity calls Start before the first FixedUpdate.
            for (physicsTime += frameTime; physicsTime >= Time.fixedDeltaTime; physicsTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var script in scripts)
                    if (Live(script) && script.started)
                        Call(script, "FixedUpdate");
                foreach (var body in bodies)
                {
                    body.velocity += body.force * Time.fixedDeltaTime;
                    body.force = Vector3.zero;
                }
            }
            Time.deltaTime = frameTime;
            // Bodies move once per frame by velocity times frame time, not in the fixed steps in
            // which Unity moves them.
            foreach (var body in bodies)
                if (!body.isKinematic)
                    body.transform.position += body.velocity * Time.deltaTime;
            foreach (var script in scripts)
                if (Live(script) && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (var script in scripts)
                if (Live(script) && script.started)
                    Call(script, "Update");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (due.script)
                    Call(due.script, due.method);
            }
            foreach (var script in scripts)
                if (Live(script) && script.started)
                    Call(script, "LateUpdate");
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
            Input.now = new FrameInput();
        }

        // The frame's scripts are taken from the scene, and nothing leaves it before the frame ends.
        static bool Live(MonoBehaviour script) => script && script.enabled && script.gameObject.activeInHierarchy;

        static bool InScene(GameObject go)
        {
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            return roots.Contains(go);
        }

        internal static void Wake(GameObject go)
        {
            if (loading || go.destroyed || !go.activeInHierarchy || !InScene(go))
                return;
            foreach (var script in go.components.OfType<MonoBehaviour>().ToArray())
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            foreach (var child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var candidates = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == method).ToArray();
            var target = candidates.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (target == null)
                return;
            try { target.Invoke(script, target.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Quit()
        {
            foreach (var script in Objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                Call(script, "OnApplicationQuit");
            HasQuit = true;
        }

        internal static void Detach(GameObject go)
        {
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>
        /// Removal sends no OnDestroy or OnDisable, which Unity sends to a destroyed script.
        /// </summary>
        static void Remove(Object obj)
        {
            if (obj is GameObject go)
                Detach(go);
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
            Mark(obj);
        }

        static void Mark(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
                foreach (var part in go.components.Cast<Object>().Concat(go.transform.children.Select(c => c.gameObject)).ToArray())
                    Mark(part);
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
                go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out var mapped))
                return mapped;
            if (value is Dictionary<string, int> values)
                return new Dictionary<string, int>(values);
            if (!(value is Array array))
                return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
