// Stand-in for the Unity engine (UnityEngine), the host that loads the game's scripts. Not Unity:
// only the members the scripts call, each doing its work plainly, plus the host's part in Host:
// the frame loop and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // The scripts instantiate prefabs only: an active copy with its position and fields.
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied: a component passed in leaves source null and throws
            // a NullReferenceException, while Unity clones that component's whole object.
            GameObject source = original as GameObject;
            // The copy is always active and gets none of the source's children, unlike Unity,
            // whose clone keeps the source's active state and copies its whole hierarchy.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components)
                copy.attach(c.copy());
            return copy as T;
        }

        // Objects go at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored, so destroying a component does nothing here,
            // unlike Unity, which removes it at the end of the frame.
            if (obj is GameObject g)
                Host.destroyed.Add(g);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.tree()));

        // Acts at once on the behaviours whose active-in-hierarchy state changes.
        public void SetActive(bool value)
        {
            List<GameObject> before = tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (GameObject g in tree().Where(g => g.activeInHierarchy != before.Contains(g)).ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    if (value) b.wake(); else b.sleep();
        }

        internal void attach(Component c)
        {
            c.gameObject = this;
            c.awoken = c.started = false;
            components.Add(c);
        }

        /// <summary>
        /// Awake and OnEnable wait for the next frame or a SetActive call, while Unity runs them
        /// inside AddComponent on an active object, so fields set right after AddComponent are
        /// already in place when Awake runs here.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            attach(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        // The object itself, then its active children.
        public T GetComponentInChildren<T>() => new[] { GetComponent<T>() }
            .Concat(transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.GetComponentInChildren<T>()))
            .FirstOrDefault(c => c != null);

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal Component copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                    send(value ? "OnEnable" : "OnDisable");
            }
        }

        // Messages are found by name, private ones included.
        internal void send(string message) => GetType()
            .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal void wake()
        {
            if (!awoken) { awoken = true; send("Awake"); }
            if (enabled) send("OnEnable");
        }

        internal void sleep()
        {
            if (awoken && enabled) send("OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, body = routine };
            // The routine keeps running while its object is inactive and ends only when stopped,
            // finished or its object is destroyed, while Unity stops an object's coroutines when
            // that object is deactivated.
            Host.routines.Add(c);
            c.step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal int scene;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal bool done;
        double until;

        internal bool ready => body.Current is WaitForSeconds ? Host.scaledTime >= until - 1e-6
            : body.Current is AsyncOperation a ? a.isDone : !(body.Current is Coroutine c) || c.done;

        internal void step()
        {
            if (!body.MoveNext()) done = true;
            else if (body.Current is WaitForSeconds w) until = Host.scaledTime + w.seconds;
        }
    }

    public class SerializeField : Attribute { }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        // A child's position and rotation follow its parent's.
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

        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, applied about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => axis(0, 1, 0, y) * axis(1, 0, 0, x) * axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Up is y; a zero vector gives identity.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward == Vector3.zero) return identity;
            Vector3 f = forward.normalized;
            return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            double angle = Math.Acos(Math.Min(dot, 1));
            if (angle < 1e-4) return b;
            float wa = (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle)), wb = (float)(Math.Sin(t * angle) / Math.Sin(angle));
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Rotates the vector: v + 2w(q x v) + 2 q x (q x v).
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = cross(u, v) * 2;
            return v + t * q.w + cross(u, t);
        }

        static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1, timeSinceLevelLoad;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        // The upper bound is left out.
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Debug
    {
        // The player's log, not its screen.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        // Kept for the process.
        internal static Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        // There is no browser here.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Host.quit = true;
    }

    public class Animator : Component
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Parameters are only stored, with no states or clips played, and an undefined name is
        /// accepted where Unity logs a warning.
        /// </summary>
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class CharacterController : Component
    {
        public Vector3 velocity { get; private set; }

        public void Move(Vector3 motion)
        {
            // The motion is applied in full, with no collision, slope or step handling and no
            // return value, unlike Unity's Move, which stops at colliders and returns collision
            // flags.
            transform.position += motion;
            velocity = Time.deltaTime == 0 ? Vector3.zero : motion / Time.deltaTime;
        }
    }

    // Walks straight toward its destination at speed units a second.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector3 to = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? destination.Value : transform.position + to.normalized * step;
        }
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera's enabled flag is not checked, unlike Unity, which takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active SphereCollider that the ray meets within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (SphereCollider s in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()))
            {
                Vector3 m = origin - s.transform.position;
                float b = m.x * d.x + m.y * d.y + m.z * d.z, c = m.x * m.x + m.y * m.y + m.z * m.z - s.radius * s.radius;
                if (b * b - c < 0 || (c > 0 && b > 0)) continue;
                // A ray starting inside a sphere hits it at distance 0, unlike Unity, whose
                // Raycast does not detect colliders that contain its origin.
                float t = c <= 0 ? 0 : -b - (float)Math.Sqrt(b * b - c);
                if (t <= maxDistance)
                {
                    maxDistance = t;
                    hitInfo.collider = s;
                }
            }
            return hitInfo.collider != null;
        }
    }

    // The host's part: frames of a fixed 1/60 s, and the scenes by build index.
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static AsyncOperation loading;
        internal static double scaledTime;

        // A new process: no saved values, held input, pause or scene on its way.
        public static void Reset()
        {
            loading = null;
            quit = false;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            CnControls.CnInputManager.values.Clear();
        }

        public static void Load(int index)
        {
            objects.Clear();
            routines.Clear();
            destroyed.Clear();
            Time.timeSinceLevelLoad = 0;
            scenes[index]();
        }

        static List<Behaviour> live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        static bool running(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        public static void RunFrame()
        {
            if (loading != null && loading.progress >= 0.9f)
            {
                AsyncOperation op = loading;
                loading = null;
                Load(op.scene);
                op.progress = 1;
                op.isDone = true;
            }
            else if (loading != null)
                loading.progress += 0.3f;
            Time.deltaTime = Time.timeScale / 60f;
            Time.timeSinceLevelLoad += Time.deltaTime;
            scaledTime += Time.deltaTime;

            foreach (Behaviour b in live())
                if (!b.awoken && b.gameObject.activeInHierarchy) b.wake();
            foreach (Behaviour b in live())
                if (b.awoken && !b.started && running(b)) { b.started = true; b.send("Start"); }
            foreach (Behaviour b in live())
                if (b.started && running(b)) b.send("Update");
            foreach (Coroutine c in routines.ToList())
                if (!c.done && c.ready) c.step();

            foreach (GameObject g in destroyed.SelectMany(g => g.tree()).ToList())
            {
                objects.Remove(g);
                g.transform.parent = null;
                routines.RemoveAll(c => c.owner.gameObject == g);
            }
            destroyed.Clear();
            routines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
                RunFrame();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Shows its progress over a few frames, then switches.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.loading = new AsyncOperation { scene = sceneBuildIndex };
        /// <summary>
        /// The scene is swapped at once, in the middle of the frame, unlike Unity, which loads it
        /// in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}
