// A plain stand-in for the Unity engine members that the scripts call, with a frame loop and plain 2D physics; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static int activeScene = -1;
        internal static int nextScene = -1;
        internal static float time;
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Frame(params KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            List<MonoBehaviour> behaviours = All<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            // Each behaviour gets one Update, then one FixedUpdate, per Frame here; Unity runs
            // FixedUpdate on a fixed clock, zero or more times, before Update.
            foreach (string message in new[] { "Update", "FixedUpdate" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour)
                    {
                        behaviour.Call(message);
                    }
                }
            }
            Physics2D.Step();
            time += Time.deltaTime;
            var due = waiting.FindAll(c => c.wake <= time);
            waiting.RemoveAll(c => c.wake <= time || !c.owner);
            foreach (var coroutine in due)
            {
                if (coroutine.owner)
                {
                    Resume(coroutine.owner, coroutine.routine);
                }
            }
            int loading = nextScene;
            nextScene = -1;
            objects.ForEach(o => o.destroyed |= loading >= 0 && !o.keep);
            objects.RemoveAll(o => !o);
            if (loading >= 0)
            {
                activeScene = loading;
                scenes[loading]();
            }
        }

        internal static List<T> All<T>()
        {
            return objects.Where(o => o).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }
    }

    public class Object
    {
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && obj.alive;
        }

        /// <summary>
        /// The object tests false at once here and Frame drops it later; in Unity it still compares
        /// as alive until the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keep = true;
        }

        public static T FindObjectOfType<T>()
        {
            return Engine.All<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool keep;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// No Awake or OnEnable is called here, unlike Unity, which calls them when a behaviour is
        /// added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A missing receiver throws here, unlike Unity, which by default logs an error and goes
        /// on.
        /// </summary>
        public void SendMessage(string methodName)
        {
            if (!Send(methodName))
            {
                throw new MissingMethodException(name + " has no " + methodName);
            }
        }

        internal bool Send(string methodName, params object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                found |= behaviour.Call(methodName, args);
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length)
            {
                return false;
            }
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// These are always the world axes here, as this Transform has no rotation; in Unity, right
        /// and up follow the rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? this * (1 / length) : new Vector3(0, 0, 0);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here, so 50 frames are one second; in Unity it varies with the frame
        /// rate.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { A, D, R, T, Space, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        /// <summary>
        /// The name is ignored and every axis reads the horizontal keys, unlike Unity, which reads
        /// the axis set up under that name.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
        }
    }

    /// <summary>
    /// Only floats, kept in memory for the process, unlike Unity, which also stores ints and
    /// strings and keeps them between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key) => floats.GetValueOrDefault(key);
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Any Camera counts here, unlike Unity, which needs one tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity.x += force.x * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
            velocity.y += force.y * (mode == ForceMode2D.Force ? Time.deltaTime : 1);
        }
    }

    public class PhysicsMaterial2D
    {
        public float friction;
        public float bounciness;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;

        internal virtual Vector2 half => new Vector2(0, 0);
        internal virtual float round => 0;

        internal bool Overlaps(Collider2D other) => Overlaps(other.transform.position, other.half, other.round);

        internal bool Overlaps(Vector2 centre, Vector2 otherHalf, float otherRound)
        {
            Vector2 here = transform.position;
            float dx = Math.Abs(centre.x - here.x) - half.x - otherHalf.x;
            float dy = Math.Abs(centre.y - here.y) - half.y - otherHalf.y;
            float r = round + otherRound;
            return (dx < 0 && dy < 0) || Math.Max(dx, 0) * Math.Max(dx, 0) + Math.Max(dy, 0) * Math.Max(dy, 0) < r * r;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float round => radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 half => size * 0.5f;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.All<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, new Vector2(0, 0), radius));
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent here, not the stay, exit or collision messages Unity
        /// sends, and a blocked step is undone whole rather than moved up to contact.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                }
                if (!Move(body, new Vector3(body.velocity.x * Time.deltaTime, 0, 0)))
                {
                    body.velocity.x = 0;
                }
                if (!Move(body, new Vector3(0, body.velocity.y * Time.deltaTime, 0)))
                {
                    body.velocity.y = 0;
                }
            }
            List<Collider2D> colliders = Engine.All<Collider2D>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider2D other in colliders.Where(c => c.GetComponent<Rigidbody2D>() && c.gameObject != trigger.gameObject))
                {
                    if (!trigger.Overlaps(other))
                    {
                        touching.Remove((trigger, other));
                    }
                    else if (touching.Add((trigger, other)) && trigger && other)
                    {
                        trigger.gameObject.Send("OnTriggerEnter2D", other);
                    }
                }
            }
        }

        static bool Move(Rigidbody2D body, Vector3 step)
        {
            Vector3 before = body.transform.position;
            body.transform.position = before + step;
            Collider2D own = body.GetComponent<Collider2D>();
            if (body.isKinematic || !own || !Engine.All<Collider2D>().Any(c => !c.isTrigger && c.gameObject != body.gameObject && c.Overlaps(own)))
            {
                return true;
            }
            body.transform.position = before;
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.nextScene = sceneBuildIndex;
        }

        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        Action<T0> listeners;

        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }

    public class UnityEvent<T0, T1>
    {
        Action<T0, T1> listeners;

        public void AddListener(Action<T0, T1> call) => listeners += call;
        public void Invoke(T0 arg0, T1 arg1) => listeners?.Invoke(arg0, arg1);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        public UnityEngine.Events.UnityEvent<float> onValueChanged = new UnityEngine.Events.UnityEvent<float>();

        public float value
        {
            get { return current; }
            // Not clamped here, unlike Unity's Slider, which keeps the value between minValue and
            // maxValue.
            set
            {
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
