// Stand-in for the Unity engine's object model (UnityEngine: Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour and the small components that src/ calls), written from
// how src/ uses them. Engine.cs runs the frames that call the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every GameObject joins Engine.Objects as it is built, Destroy only queues an object in
    /// Engine.doomed, and StartCoroutine runs a routine to its first yield before handing it to
    /// Engine.coroutines. The equality operators treat a destroyed object as equal to null.
    /// Instantiate copies a hierarchy and repoints the copied MonoBehaviours' fields that referred
    /// inside it.
    /// </summary>
    public class SerializeField : Attribute { }
    public class SerializeReference : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        static bool Dead(Object o) => (object)o == null || o.Gone;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && Gone);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if ((object)o != null) Engine.doomed.Add(o);
        }

        /// <summary>A copy of the object, its components and children; their references to each other point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // No Awake is sent to the copies in this method, unlike Unity, which runs Awake on an
            // active clone's scripts during Instantiate.
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var b in copies.Values.OfType<MonoBehaviour>())
                for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(b) is Object o && copies.TryGetValue(o, out var c)) f.SetValue(b, c);
            return copy;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> copies)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            copies[g] = c;
            copies[g.transform] = c.transform;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            foreach (var k in g.components.Skip(1))
            {
                var m = (Component)k.MemberwiseClone();
                m.gameObject = c;
                if (m is MonoBehaviour b) b.started = false;
                c.components.Add(m);
                copies[k] = m;
            }
            foreach (var child in g.transform.children) Copy(child.gameObject, copies).transform.parent = c.transform;
            return c;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the current scene; the host takes a prefab out of it.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts, and Awake on first activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) Engine.Send(m, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.Gone) return t;
            return default;
        }

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Unity's Find also accepts a path with slashes; here only a whole name matches.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Gone => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        /// <summary>What a player would see of it, for the host's show; null for nothing.</summary>
        internal virtual string Describe() => null;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy && !Gone;
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Set by the host while it builds a scene: the local position and rotation stay.</summary>
        public Transform parent
        {
            get => _parent;
            // Unity's parent setter instead keeps the world position and rotation and changes the
            // local ones.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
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

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Vector3 target) => rotation = Quaternion.LookRotation(target - position);
        /// <summary>
        /// Unity's Transform.Find also follows paths with slashes; here only a direct child's exact
        /// name matches.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; Engine resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Resume();
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int wakeFrame;
        internal double wakeTime;

        internal void Resume()
        {
            if (!routine.MoveNext()) { done = true; return; }
            wakeFrame = Engine.frame + 1;
            wakeTime = routine.Current is WaitForSeconds w ? Engine.clock + w.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;
        AudioClip lastShot;
        /// <summary>
        /// isPlaying is never cleared here; in Unity it turns false when a clip that does not loop
        /// reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => lastShot = clip;
        internal override string Describe() =>
            $"audio {volume:0.##}{(isPlaying ? " playing" : "")}{((object)lastShot != null ? " played " + lastShot.name : "")}";
    }

    public class Animator : Behaviour
    {
        readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value.ToString("0.##");
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = "set";
        internal override string Describe() => "animator " + string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"));
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        internal override string Describe() => $"light {color}";
    }

    public class CanvasGroup : Component
    {
        float _alpha = 1;
        /// <summary>Held within 0..1.</summary>
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        internal override string Describe() => $"group alpha {_alpha:0.##}";
    }

    public class ParticleSystem : Component
    {
        int plays;
        public void Play() => plays++;
        internal override string Describe() => $"particles played {plays}";
    }

    public class Material
    {
        public int renderQueue = 2000;
    }

    public class MeshRenderer : Behaviour
    {
        public Material material { get; } = new Material();
        internal override string Describe() => $"renderer queue {material.renderQueue}";
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public static Camera main => Engine.Objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current => main;

        float Half(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = Half(p.z);
            var local = new Vector3((p.x / Screen.width * 2 - 1) * h * Aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 p) => orthographic
            ? new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward)
            : new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);

        public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(new Vector3(p.x * Screen.width, p.y * Screen.height, 0));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = Half(local.z);
            return new Vector3((local.x / (h * Aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
        }

        internal override string Describe() => enabled ? "camera" : null;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        /// <summary>
        /// Does nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        /// <summary>The system browser's stand-in: prints the address.</summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL " + url);
    }

    public enum KeyCode { E, Escape, LeftShift }

    /// <summary>Fed by the host: the keys and buttons held this frame, the axes and the pointer.</summary>
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> last = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Vector3 mousePosition;

        internal static void Edges()
        {
            down = new HashSet<string>(held.Except(last));
            up = new HashSet<string>(last.Except(held));
            last = new HashSet<string>(held);
        }

        /// <summary>
        /// Unlike Unity's smoothed axes, a held name gives exactly 1 here and never a negative
        /// value, unless axes holds a value for it.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : held.Contains(name) ? 1 : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
    }
}

namespace Unity { }
namespace UnityEngine.Audio { }
namespace UnityEngine.EventSystems { }
