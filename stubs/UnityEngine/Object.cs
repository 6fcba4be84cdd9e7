// Stand-in for the Unity engine (not Unity's code): objects, components, the frame loop and scene loading, with
// only the members the game's scripts call. Engine is the host's side: scene builders, prefabs and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be cloned in this stub; Unity also clones a component together
        /// with its object and returns the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = (original as GameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone(original as GameObject, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone as T;
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add((obj, Time.time + t)); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a RectTransform only to
            // UI objects and a plain Transform to the rest.
            transform = new RectTransform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating calls no OnDisable in this stub, unlike Unity.
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() where T : Component { return transform as T ?? components.OfType<T>().FirstOrDefault(); }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                // A message that no behaviour receives is ignored silently here, while Unity's
                // SendMessage by default logs an error.
                if (Engine.Call(b, methodName, value) is IEnumerator routine) b.StartCoroutine(routine);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        internal Component CloneTo(GameObject g) { Component c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls neither OnEnable nor OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
        /// <summary>
        /// This returns nothing in the stub; Unity returns a Coroutine that can be yielded on or
        /// stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
        public void StartCoroutine(string methodName, object value = null) { StartCoroutine((IEnumerator)Engine.Call(this, methodName, value)); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Mathf.Atan2(d.x, d.z);
            rotation = Quaternion.Euler(new Vector3(pitch * 180 / Mathf.PI, yaw * 180 / Mathf.PI, 0));
        }
    }

    public class RectTransform : Transform { }

    /// <summary>The host's side: scene builders, prefabs, scene loading and the frame loop.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour b, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(MonoBehaviour b, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static string pendingScene;
        static bool loading;
        static double now;

        /// <summary>Replaces the scene's objects with those the named builder makes, then wakes them.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' is not in these sources; staying on this scene");
                return;
            }
            objects.ToList().ForEach(Kill);
            invokes.Clear();
            routines.Clear();
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) Wake(g);
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset.</summary>
        public static void Prefab(GameObject g)
        {
            objects.Remove(g);
            g.inScene = false;
            foreach (Transform child in g.transform.children) Prefab(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < (int)Math.Round(seconds * 30); i++) Frame(1f / 30);
        }

        public static void Frame(float deltaTime)
        {
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            // An IEnumerator Start is called, but its routine is dropped here, so none of its body
            // runs; Unity runs it as a coroutine.
            foreach (MonoBehaviour b in Running()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList()) { invokes.Remove(i); if (i.b) Call(i.b, i.method); }
            foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) { routines.Remove(r); if (r.b && r.b.gameObject.activeInHierarchy) Step(r.b, r.routine); }
            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) { destroys.Remove(d); Kill(d.obj); }
            if (pendingScene != null) { string scene = pendingScene; pendingScene = null; Load(scene); }
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }
        static List<MonoBehaviour> Running() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (loading || !b.gameObject.inScene) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Step(MonoBehaviour b, IEnumerator routine)
        {
            try
            {
                // Only WaitForSeconds delays a step here; any other yielded value, a nested
                // coroutine included, waits zero, so a routine started during Start or Update is
                // stepped again in the same frame, while Unity resumes a yield of null on the next
                // frame.
                if (routine.MoveNext()) routines.Add((b, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f)));
            }
            catch (Exception e) { Debug.Log(e); }
        }

        /// <summary>Calls a method by name, as Unity's messages do; an exception is logged and the frame goes on.</summary>
        internal static object Call(object target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            ParameterInfo[] p = m.GetParameters();
            try { return m.Invoke(target, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType) }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (!(o is GameObject g)) return;
            objects.Remove(g);
            g.components.ForEach(k => k.destroyed = true);
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }

        internal static GameObject Clone(GameObject o, Transform parent)
        {
            GameObject g = new GameObject(o.name) { tag = o.tag, active = o.active };
            g.transform.parent = parent;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            // Components are shallow copies whose reference fields still point at the original's
            // objects, its own children included, whereas Unity repoints references inside the
            // copied hierarchy to the copies.
            foreach (Component c in o.components) g.components.Add(c.CloneTo(g));
            foreach (Transform child in o.transform.children) Clone(child.gameObject, g.transform);
            return g;
        }
    }
}
