// Stand-in for the Unity engine, the host that runs these scripts; the engine itself is not rebuilt.
// It holds only the members that the scripts call, done plainly, and in Engine the host's part that
// Unity has no member for: the world of objects, the frame loop, the clock and the keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Clone() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0f)
        {
            // With no delay the object and its children leave the world at once, or the component
            // leaves its object's list; Unity instead destroys at the end of the current frame and
            // sends OnDestroy, which nothing here sends.
            if (t > 0f) Engine.Schedule(t, null, () => Destroy(obj));
            else if (obj is GameObject gameObject) gameObject.Remove();
            else if (obj is Component component) component.gameObject.components.Remove(component);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.world.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake as the component is added; here Awake is never called, and Start
            // waits for a later Engine.Frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName) => Send(methodName);
        public void SendMessage(string methodName, object value) => Send(methodName, value);

        void Send(string methodName, params object[] args)
        {
            bool received = false;
            // Messages go to every script, even on an inactive object or a disabled script,
            // whereas Unity sends none to inactive objects.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(script, methodName, args) || args.Length > 0 && Engine.Call(script, methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        internal void Remove()
        {
            if (!Engine.world.Remove(this)) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            transform.parent?.children.Remove(transform);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Where(c => c != transform))
            {
                // Each component is copied field by field, so a field pointing to another object
                // in the copied hierarchy still points to the original, unlike Unity's
                // Instantiate, which points it to the copy.
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Schedule(time, gameObject, () => Engine.Call(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(time, gameObject, () => { Engine.Call(this, methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });

        /// <summary>
        /// The routine is tied to its object only by membership in the world: it keeps running
        /// while the object is inactive, whereas Unity stops coroutines when the object is
        /// deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(gameObject, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // The rotation read back in Unity's order, each angle in degrees from 0 to 360.
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                double x = Math.Asin(Math.Clamp(-2 * (q.y * q.z - q.w * q.x), -1f, 1f));
                double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
                double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0f)
                rotation = Quaternion.Euler((float)(-Math.Asin(direction.y / direction.magnitude) * 180 / Math.PI), (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI), 0f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public void Normalize()
        {
            float length = magnitude;
            if (length > 0f) this = this * (1f / length);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(new Vector3(0f, 1f, 0f), y) * Axis(new Vector3(1f, 0f, 0f), x) * Axis(new Vector3(0f, 0f, 1f), z);

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            float sin = (float)Math.Sin(degrees * Math.PI / 360), cos = (float)Math.Cos(degrees * Math.PI / 360);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, cos);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2f;
            return v + t * q.w + Vector3.Cross(axis, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1f, 0f, 0f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color green => new Color(0f, 1f, 0f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct LayerMask { public int value; }
    public enum KeyCode { C, X, Alpha5 }

    public class Texture { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Sprite : Object { }

    public class Material
    {
        public Color color;
        public Texture mainTexture;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.GetValueOrDefault(name) is Color value ? value : default;
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.GetValueOrDefault(name) as Texture;
    }

    public class Animator : Behaviour
    {
        // Not Unity's: the state last played, for the host's part to read.
        public string played;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) => played = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No clip is needed and nothing ends the sound: isPlaying stays true until Stop, unlike
        /// Unity, where it turns false when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour { }
    public class SkinnedMeshRenderer : Component { public Material[] materials; }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    /// <summary>
    /// No physics runs here: a Rigidbody neither falls under gravity nor moves by its velocity,
    /// unlike Unity's.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        // One physics step of 0.02 s on a body of 1 kg.
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        // Each collider is taken as a sphere of radius 0.5 around its object's position.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction.Normalize();
            float nearest = maxDistance;
            foreach (Collider collider in Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction), aside = Vector3.Dot(toCentre, toCentre) - along * along;
                if (toCentre.magnitude <= 0.5f || along < 0f || aside > 0.25f) continue;
                float distance = along - (float)Math.Sqrt(0.25f - aside);
                if (distance > nearest) continue;
                nearest = distance;
                hitInfo = new RaycastHit { collider = collider, point = origin + direction * distance };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and cleared by Engine.Reset, where Unity saves preferences across
        /// runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    public static class AudioListener { public static bool pause; }

    public static class GUI
    {
        // No renderer here: nothing is drawn.
        public static void DrawTexture(Rect position, Texture image) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex { get; internal set; } }

    public static class SceneManager
    {
        // Scenes are not written, so none is built: only the index asked for is kept.
        internal static int active;
        /// <summary>
        /// The objects of the world stay as they are, unlike Unity, where loading a scene this way
        /// destroys the objects of the old one.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => active = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public bool interactable = true; }
    public class Text : Behaviour { public string text; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.AI
{
    // No navigation mesh here: the agent keeps its destination but does not walk.
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        public Vector3 destination { get; set; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}

/// <summary>
/// The host's part: runs frames in Unity's order, keeps the clock, the keys, the Invokes, coroutines and
/// timed Destroys. Contacts are delivered by the caller with SendMessage.
/// </summary>
public static class Engine
{
    class Timer { public float due; public int frame; public GameObject owner; public Action run; }

    internal static readonly List<GameObject> world = new List<GameObject>();
    internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
    static readonly List<Timer> timers = new List<Timer>();
    static int frameCount;

    public static void Reset()
    {
        world.Clear();
        timers.Clear();
        pressed.Clear();
        down.Clear();
        PlayerPrefs.values.Clear();
        UnityEngine.SceneManagement.SceneManager.active = 0;
        AudioListener.pause = false;
        Time.time = Time.deltaTime = 0f;
        Time.timeScale = 1f;
        frameCount = 0;
    }

    /// <summary>Makes Input.GetKeyDown(key) true in the next frame.</summary>
    public static void Press(KeyCode key) => pressed.Add(key);

    /// <summary>
    /// Unity's frame also has Awake, OnEnable, FixedUpdate and LateUpdate; this loop runs Start for
    /// scripts not yet started, then Update, the due timers and OnGUI, and a timer made in a frame
    /// waits for a later frame.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        frameCount++;
        Time.deltaTime = deltaTime * Time.timeScale;
        Time.time += Time.deltaTime;
        down.Clear();
        down.UnionWith(pressed);
        pressed.Clear();
        foreach (MonoBehaviour script in Scripts())
            if (!script.started && Live(script)) { script.started = true; Call(script, "Start"); }
        foreach (MonoBehaviour script in Scripts())
            if (script.started && Live(script)) Call(script, "Update");
        for (Timer timer; (timer = timers.Where(t => frameCount > t.frame && Time.time >= t.due).OrderBy(t => t.due).FirstOrDefault()) != null;)
        {
            timers.Remove(timer);
            if (timer.owner == null || world.Contains(timer.owner)) timer.run();
        }
        foreach (MonoBehaviour script in Scripts())
            if (script.started && Live(script)) Call(script, "OnGUI");
    }

    static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy && world.Contains(script.gameObject) && script.gameObject.components.Contains(script);
    internal static IEnumerable<GameObject> Active() => world.Where(g => g.activeInHierarchy);

    internal static void Schedule(float delay, GameObject owner, Action run) =>
        timers.Add(new Timer { due = Time.time + delay, frame = frameCount, owner = owner, run = run });

    // Runs a coroutine up to its next yield, and schedules the rest: after WaitForSeconds once that
    // much scaled time has passed, after any other yield in the next frame.
    internal static void Step(GameObject owner, IEnumerator routine)
    {
        if (routine.MoveNext()) Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0f, owner, () => Step(owner, routine));
    }

    // Calls the script's method of that name, public or not, that takes these arguments.
    internal static bool Call(object target, string name, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
        method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        return method != null;
    }
}
