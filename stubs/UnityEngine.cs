// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: a scene of GameObjects, the
// frame loop with Unity's messages, box-shaped physics, terrain heights and PlayerPrefs in a plain
// file. It holds only what src/ and the start (host/) use; Engine is the part the start drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's null rule: a destroyed object equals null.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Field values are copied as they are, so a clone's references into the original's
        /// hierarchy still point at the original, unlike Unity, which points them at the matching
        /// copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (var c in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (t != typeof(MonoBehaviour)) f.SetValue(clone, f.GetValue(c));
                copy.Attach(clone);
            }
            foreach (var child in original.transform.children.ToList())
                Instantiate(child.gameObject).transform.parent = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            return copy;
        }

        /// <summary>
        /// Destruction here is immediate and takes only a GameObject (a component throws
        /// InvalidCastException), unlike Unity, which destroys at the end of the frame and can
        /// remove a single component.
        /// </summary>
        public static void Destroy(Object o)
        {
            var go = (GameObject)o;
            foreach (var t in go.transform.Tree()) t.gameObject.Kill();
            go.transform.parent?.children.Remove(go.transform);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        internal void Kill()
        {
            Engine.objects.Remove(this);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            foreach (var t in transform.Tree())
                t.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(Engine.Refresh);
        }

        /// <summary>
        /// Only an exact name matches here; Unity also takes a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour m) Engine.Refresh(m); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool seen, live, started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Looks only at direct children by exact name; Unity also follows a path such as a/b.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float degrees, int axis)
        {
            float h = degrees * MathF.PI / 360, s = MathF.Sin(h);
            return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, MathF.Cos(h));
        }

        // Unity turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
                wa = MathF.Sin(wa * angle) / sin;
                wb = MathF.Sin(wb * angle) / sin;
            }
            var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame advances 0.02 seconds times timeScale, unlike Unity, whose deltaTime follows
        /// the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the editor's scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode down;
        /// <summary>
        /// Only one key can be down in a frame here; Unity reports each pressed key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == down;
    }

    public static class Application
    {
        public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".machinery-game");

        public static void LoadLevel(string name) => Engine.Load(name);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string file;

        static Dictionary<string, string> Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    data = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return data;
            }
        }

        static void Set(string key, string value)
        {
            Data[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, data.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        public static string GetString(string key) => Data.TryGetValue(key, out string v) ? v : "";
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// A collider's box ignores the object's rotation and scale, unlike Unity, whose box
        /// colliders turn and scale with the transform.
        /// </summary>
        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
            return null;
        }
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    /// <summary>
    /// A Rigidbody here has no gravity, mass or motion and only marks which colliders belong to one
    /// body, unlike Unity's, which falls and is pushed.
    /// </summary>
    public class Rigidbody : Component { public bool isKinematic; }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (Collider c in Colliders())
            {
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float lo = c.Min[i], hi = c.Max[i], o = origin[i], d = direction[i];
                    inside &= o > lo && o < hi;
                    if (d == 0) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near <= maxDistance && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            for (int i = 0; i < 3; i++)
                if (a.Max[i] <= b.Min[i] || b.Max[i] <= a.Min[i]) return false;
            return true;
        }

        internal static void Reset() => touching.Clear();

        // All of the step's pairs are found before any message goes out.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody ra = all[i].Body(), rb = all[j].Body();
                    // Overlapping bodies are never pushed apart here, and only Enter messages and
                    // trigger Exit messages are sent, unlike Unity, which separates solid
                    // colliders and also sends Stay messages and OnCollisionExit.
                    if ((ra != null || rb != null) && !ReferenceEquals(ra, rb) && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var exited = touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                    continue;
                }
                var point = new ContactPoint { point = (Vector3.Max(a.Min, b.Min) + Vector3.Min(a.Max, b.Max)) * 0.5f };
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { point } });
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { point } });
            }
            foreach (var (a, b) in exited.Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
        }
    }

    public class Terrain : Behaviour { public TerrainData terrainData; }

    public class TerrainData
    {
        readonly float[,] heights;
        public Vector3 size;

        public TerrainData(int resolution, Vector3 size)
        {
            heights = new float[resolution, resolution];
            this.size = size;
        }

        public int heightmapWidth => heights.GetLength(1);
        public int heightmapHeight => heights.GetLength(0);

        // Heights are indexed [row (y), column (x)], as in Unity.
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var result = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    result[y, x] = heights[yBase + y, xBase + x];
            return result;
        }

        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++)
                    heights[yBase + y, xBase + x] = Math.Clamp(values[y, x], 0, 1);
        }
    }

    // A new texture is blank white: the placeholder for missing art.
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Color[] GetPixels() => Enumerable.Repeat(new Color(1, 1, 1, 1), width * height).ToArray();
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>The engine's part that the start drives: scenes, the frame loop and the messages.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pending;

        public static string LoadedScene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string name, Action build) => scenes[name] = build;

        // Takes a built object (a prefab) out of the scene.
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.Tree()) objects.Remove(t.gameObject);
            return go;
        }

        public static void Start(string firstScene)
        {
            Time.timeScale = 1;
            Time.time = 0;
            pending = null;
            Build(firstScene);
        }

        internal static void Load(string name)
        {
            if (scenes.ContainsKey(name)) pending = name;
            else Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        static void Build(string name)
        {
            objects.ToList().ForEach(o => o.Kill());
            invokes.Clear();
            Physics.Reset();
            LoadedScene = name;
            scenes[name]();
        }

        public static void Press(KeyCode key) => Input.down = key;

        static IEnumerable<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        public static void Frame()
        {
            // Frames here never send Awake and run exactly one FixedUpdate per Update, unlike
            // Unity, which calls Awake before OnEnable and may run several or no fixed steps in a
            // frame.
            foreach (MonoBehaviour s in Scripts().Where(s => !s.seen)) { s.seen = true; Refresh(s); }
            foreach (MonoBehaviour s in Scripts().Where(s => s.live && !s.started)) { s.started = true; Call(s, "Start"); }
            Physics.Step();
            foreach (string m in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (MonoBehaviour s in Scripts()) if (s.live && s.started && !s.destroyed) Call(s, m);
            Input.down = KeyCode.None;
            Time.time += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.script.destroyed) Call(due.script, due.method);
            }
            if (pending != null) { string next = pending; pending = null; Build(next); }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour s in Scripts()) Call(s, "OnApplicationQuit");
        }

        // A script is live (has had OnEnable) while it is enabled on an active object.
        internal static void Refresh(MonoBehaviour s)
        {
            bool live = s.seen && !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
            if (live == s.live) return;
            s.live = live;
            Call(s, live ? "OnEnable" : "OnDisable");
        }

        // Inactive objects get no messages; disabled scripts on active ones do, as in Unity.
        internal static void Send(GameObject go, string message, object arg)
        {
            if (go.activeInHierarchy)
                foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList()) Call(s, message, arg);
        }

        static void Call(MonoBehaviour s, string name, params object[] args)
        {
            var key = (s.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(s, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
}
