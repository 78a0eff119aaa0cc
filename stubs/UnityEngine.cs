// Stand-in for the Unity engine: only the members that src/ calls, with a plain runtime behind
// them (objects, frames, coroutines, box physics, scene loading, PlayerPrefs). Engine, at the end,
// is the host's side of it; example/ builds the scenes and feeds the input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        /// <summary>
        /// A destroyed object is only flagged here. In Unity, == makes a destroyed object equal
        /// null, but in this stub a reference to it still compares as non-null.
        /// </summary>
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Unlike Unity, the rotation argument is ignored and only a GameObject can be copied.
        /// Unity also accepts a component and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original as GameObject, map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            Engine.roots.Add(copy);
            // References within the copied hierarchy point at the copies, as in Unity.
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != null; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        if (value is Object obj && map.TryGetValue(obj, out var mapped))
                            field.SetValue(component, mapped);
                        else if (value is Object[] array)
                        {
                            var items = (Object[])array.Clone();
                            for (int i = 0; i < items.Length; i++)
                                if (items[i] != null && map.TryGetValue(items[i], out var item)) items[i] = item;
                            field.SetValue(component, items);
                        }
                    }
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            // This stub takes only GameObjects, so destroying a component fails the cast, whereas
            // Unity removes just that component.
            Engine.destroyed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add((GameObject)target);

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Only a plain name is matched here, while Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // World position is the plain sum of local positions. Unlike Unity, the parents'
            // rotation and scale play no part.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root has no parent here, so this fails for it, whereas Unity gives a root's index
        /// among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() => parent.children.IndexOf(this);
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// The local position is kept, so the world position changes. Unity's SetParent keeps the
        /// world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.routine == routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1E-05f ? new Vector2(x / length, y / length) : zero;
        }

        public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static bool operator ==(Vector2 a, Vector2 b) => Distance(a, b) < 1E-05f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float this[int axis]
        {
            get => axis == 0 ? x : axis == 1 ? y : z;
            set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1E-05f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) / distance * maxDistanceDelta;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// Channels print as 0 to 255 here, whereas Unity prints them as fractions.
        /// </summary>
        public override string ToString() => $"RGBA({r * 255:F0}, {g * 255:F0}, {b * 255:F0}, {a * 255:F0})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { None, Escape }

    /// <summary>The host sets these each frame; button presses and releases are read against the last frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static KeyCode keyDown;
        internal static bool mouseWasHeld;

        public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseWasHeld;
        /// <summary>
        /// The button argument is ignored: every button number reports the one held state, whereas
        /// Unity tells buttons apart.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseWasHeld;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    /// <summary>Kept in a plain text file, key=value a line, written at each change.</summary>
    public static class PlayerPrefs
    {
        public static string path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(Prefs.GetValueOrDefault(key), out var value) ? value : 0;
        public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            // Each change is written to the file at once. Unity writes PlayerPrefs to disk only on
            // Save or when the application quits.
            Prefs[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>Assets are blank placeholders that carry only their name.</summary>
    public static class Resources
    {
        /// <summary>
        /// This gives a new blank object on every call and never null. Unity returns null for a
        /// missing asset and the same loaded asset on later calls.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class Material : Object { }
    public class AudioClip : Object { }
    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        /// <summary>
        /// The body is empty, so no sound is played, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>A ray straight ahead, through the screen point at 100 pixels a unit from the centre.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + new Vector3(position.x - Screen.width / 2, position.y - Screen.height / 2) / 100, Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        internal Vector3 force;
        internal Vector3? target;
        internal HashSet<Collider> contacts = new HashSet<Collider>();

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force) => this.force += force;
        public void MovePosition(Vector3 position) => target = position;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(new Ray(origin, direction), out hit);

        /// <summary>The nearest box on the ray; the box the ray starts in is passed over.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                float enter = 0, exit = float.MaxValue;
                Vector3 min = box.min, max = box.max;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (Math.Abs(direction) < 1E-06f)
                    {
                        if (origin < min[axis] || origin > max[axis]) exit = -1;
                        continue;
                    }
                    float a = (min[axis] - origin) / direction, b = (max[axis] - origin) / direction;
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Moves each body, pushes it out of the solid boxes it overlaps along the shallowest axis and
        /// stops its velocity into them, then reports each new contact to both objects.
        /// </summary>
        internal static void Step(float step)
        {
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity += gravity * step + body.force * step / body.mass;
                body.force = Vector3.zero;
                body.position = (body.target ?? body.position) + body.velocity * step;
                body.target = null;
                var own = body.GetComponent<BoxCollider>();
                var contacts = new HashSet<Collider>();
                foreach (var box in boxes.Where(b => b.gameObject != body.gameObject && b.gameObject.activeInHierarchy))
                {
                    Vector3 ownMin = own.min, ownMax = own.max, boxMin = box.min, boxMax = box.max, overlap = new Vector3();
                    for (int axis = 0; axis < 3; axis++)
                        overlap[axis] = Math.Min(ownMax[axis] - boxMin[axis], boxMax[axis] - ownMin[axis]);
                    if (overlap.x < -0.01f || overlap.y < -0.01f || overlap.z < -0.01f) continue;
                    contacts.Add(box);
                    int shallowest = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
                    if (box.isTrigger || own.isTrigger || overlap[shallowest] <= 0) continue;
                    float side = ownMin[shallowest] + ownMax[shallowest] < boxMin[shallowest] + boxMax[shallowest] ? -1 : 1;
                    var position = body.position;
                    position[shallowest] += side * overlap[shallowest];
                    body.position = position;
                    var velocity = body.velocity;
                    if (velocity[shallowest] * side < 0) velocity[shallowest] = 0;
                    body.velocity = velocity;
                }
                // Only enter events are sent. Unlike Unity, no Stay or Exit message follows while
                // a contact goes on or when it ends.
                foreach (var box in contacts.Except(body.contacts).ToList())
                {
                    if (box.isTrigger || own.isTrigger)
                    {
                        Engine.Send(body.gameObject, "OnTriggerEnter", box);
                        Engine.Send(box.gameObject, "OnTriggerEnter", own);
                    }
                    else
                    {
                        Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = box.gameObject });
                        Engine.Send(box.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
                body.contacts = contacts;
            }
        }
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    /// <summary>
    /// The host's side of the stand-in: the scenes it registered, the objects alive, and the frame:
    /// Start, FixedUpdate with physics every 0.02 s, Update, coroutines, LateUpdate, then the
    /// destroyed objects go and a scene asked for is loaded.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static string loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frames, fixedSteps;

        public static IEnumerable<GameObject> Active()
        {
            var found = new List<GameObject>();
            void Visit(GameObject g)
            {
                if (!g.activeSelf || g.destroyed) return;
                found.Add(g);
                foreach (Transform child in g.transform) Visit(child.gameObject);
            }
            foreach (var root in roots.ToList()) Visit(root);
            return found;
        }

        static List<MonoBehaviour> Scripts(bool started = true) => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.started == started).ToList();

        public static void Frame()
        {
            for (var fresh = Scripts(false); fresh.Count > 0; fresh = Scripts(false))
                foreach (var script in fresh)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            // Each frame adds exactly 1/60 s of game time, whatever real time passes, unlike
            // Unity's measured frame time. Fixed steps of 0.02 s therefore run five times in every
            // six frames.
            Time.time = ++frames / 60f;
            for (; (fixedSteps + 1) * 6 <= frames * 5; fixedSteps++)
            {
                Time.deltaTime = 0.02f;
                foreach (var script in Scripts()) Call(script, "FixedUpdate");
                Physics.Step(0.02f);
            }
            Time.deltaTime = 1 / 60f;
            foreach (var script in Scripts()) Call(script, "Update");
            foreach (var c in coroutines.Where(c => c.wake <= Time.time).ToList())
            {
                coroutines.Remove(c);
                if (c.owner.gameObject.activeInHierarchy) Resume(c.owner, c.routine);
            }
            foreach (var script in Scripts()) Call(script, "LateUpdate");
            Input.mouseWasHeld = Input.mouseHeld;
            Input.keyDown = KeyCode.None;
            foreach (var g in destroyed) g.transform.SetParent(null);
            roots.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (loading != null)
            {
                foreach (var g in roots.Where(g => !kept.Contains(g))) g.destroyed = true;
                roots.RemoveAll(g => g.destroyed);
                scenes[loading]();
                loading = null;
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (Call(() => routine.MoveNext()))
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Send(GameObject target, string message, object argument)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) Call(script, message, argument);
        }

        static void Call(MonoBehaviour script, string message, params object[] arguments)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A disabled script gets no message here, collision and trigger ones included. Unity
            // still sends collision and trigger events to disabled scripts.
            if (method != null && script.enabled && script.gameObject.activeInHierarchy)
                Call(() => method.Invoke(script, method.GetParameters().Length == 0 ? null : arguments) != null);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static bool Call(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
                return false;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loading = sceneName;
    }
}
