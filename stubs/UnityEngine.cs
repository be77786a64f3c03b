// Stand-in for the Unity engine, which is the host and is not rebuilt: only the members that the
// game's scripts use, and the Host class that lays a scene out and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, unlike Unity, which returns a zero vector when
        /// the magnitude is very small.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which destroys just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Host.objects.Add(this); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which sends them when the active
        /// state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Awake is not called here when the component is added. Unity calls it at once on an
        /// active object, while this stub waits for the host's next Wake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Vector3 pos;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 forward { get; private set; } = Vector3.forward;
        // Children keep their offset when the parent moves.
        public Vector3 position
        {
            get => pos;
            set { foreach (var c in children) c.position += value - pos; pos = value; }
        }
        /// <summary>
        /// Unlike Unity, this does not remove the transform from a previous parent's children.
        /// </summary>
        public void SetParent(Transform p) { parent = p; p.children.Add(this); }
        public void LookAt(Transform target) { var d = target.position - pos; if (d.magnitude > 0) forward = d.normalized; }
        // Along the transform's own axes: x right, y up, z forward.
        public void Translate(Vector3 v)
        {
            var right = Vector3.Cross(Vector3.up, forward);
            right = right.magnitude > 0 ? right.normalized : new Vector3(1, 0, 0);
            position += right * v.x + Vector3.Cross(forward, right) * v.y + forward * v.z;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(string methodName) =>
            Host.Step(new Host.Routine { owner = this, body = (IEnumerator)Host.Method(this, methodName).Invoke(this, null) });
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { public bool isTrigger; }
    public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
    public class Collision { public GameObject gameObject; }

    public class Rigidbody : Component
    {
        /// <summary>
        /// False by default here, while Unity's Rigidbody starts with gravity on.
        /// </summary>
        public bool useGravity;
        /// <summary>
        /// Empty body: no force is applied, unlike Unity.
        /// </summary>
        public void AddForce(Vector3 force) { }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { if (enabled) Debug.Log("PlayOneShot " + clip.name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Camera : Behaviour { public float fieldOfView = 60; }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// Returns the value set by Host.SetAxis at once, unlike Unity's GetAxis, which eases
        /// keyboard input toward it over several frames.
        /// </summary>
        public static float GetAxis(string axisName) =>
            Host.axes.TryGetValue(axisName, out var v) ? v : throw new ArgumentException("Input axis " + axisName + " is not set up");
        public static bool GetKeyUp(KeyCode key) => Host.keyUp == key;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(int index) => Host.pending = index.ToString();
        public static void LoadLevel(string name) => Host.pending = name;
        public static void Quit() { Console.WriteLine("Application.Quit"); Host.quit = true; }
    }

    // Kept in memory, and written by Save to PlayerPrefs.txt in the working folder as key=value lines.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;
        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key) => Prefs.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => prefs = new Dictionary<string, int>();
    }

    // The host's part: the scene's objects, its layout for a loaded level, and its frames.
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> Layout;
        public static bool quit;
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> { ["Horizontal"] = 0, ["Vertical"] = 0 };
        internal static string pending;
        internal static KeyCode? keyUp;
        static KeyCode? released;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void ReleaseKey(KeyCode key) => released = key;

        public static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static MethodInfo Method(object target, string name) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        // As in the engine, an exception in a script's message is logged and the frame goes on.
        static void Send(MonoBehaviour m, string message, params object[] args)
        {
            try { Method(m, message)?.Invoke(m, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Ends the scene, then has the host lay out the one named (a build index or a name).
        public static void Load(string level)
        {
            foreach (var o in objects.ToList()) Remove(o);
            routines.Clear();
            touching.Clear();
            if (int.TryParse(level, out var index)) Application.loadedLevel = index;
            Layout?.Invoke(level);
            Wake();
        }

        // Awake runs on every script of the active objects before any Start.
        static void Wake()
        {
            foreach (var m in Scripts().Where(m => !m.awoken)) { m.awoken = true; Send(m, "Awake"); }
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (var c in o.transform.children) Remove(c.gameObject);
        }

        // Runs the coroutine up to its next yield; a WaitForSeconds resumes it after that much scaled time.
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
            routines.Add(r);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            keyUp = released;
            released = null;
            var running = routines.ToList();
            Wake();
            foreach (var m in Scripts().Where(m => m.enabled && !m.started)) { m.started = true; Send(m, "Start"); }
            foreach (var m in Scripts().Where(m => m.enabled)) Send(m, "Update");
            foreach (var r in running.Where(routines.Contains))
            {
                if (!objects.Contains(r.owner.gameObject) || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if ((r.wait -= Time.deltaTime) <= 1e-4f) Step(r);
            }
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!Overlap(a, b)) touching.Remove((a, b));
                    else if (touching.Add((a, b))) { Touch(a, b); Touch(b, a); }
                }
            foreach (var o in doomed) Remove(o);
            doomed.Clear();
            if (pending == null) return;
            var level = pending;
            pending = null;
            Load(level);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y && Math.Abs(d.z) * 2 < a.size.z + b.size.z;
        }

        static void Touch(Collider self, Collider other)
        {
            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.isTrigger || other.isTrigger) Send(m, "OnTriggerEnter", other);
                else Send(m, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
}
