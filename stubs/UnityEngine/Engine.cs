// Stands in for the Unity engine, which these machines lack: the objects, components, input and
// frame loop that the game's scripts use, and the few members the host needs to build a scene and
// feed input. No physics, rendering or audio engine: what a device would show or play is printed.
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

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, and those kept from earlier scenes.</summary>
        public static readonly List<GameObject> All = new List<GameObject>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            All.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        private string path => (transform.parent == null ? "" : transform.parent.gameObject.path) + "/" + name;

        /// <summary>An active object by name, or by a "Parent/Child" path.</summary>
        public static GameObject Find(string name) => All.Find(g => g.activeInHierarchy && g.path.EndsWith("/" + name));

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, public or private, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>()) script.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        private readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>Turns +z towards the target, with Vector3.up as up.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float degrees = 180 / Mathf.PI, length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            rotation = Quaternion.Euler(-MathF.Asin(d.y / length) * degrees, MathF.Atan2(d.x, d.z) * degrees, 0);
        }

        /// <summary>Turns about an axis of its own.</summary>
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Changes the velocity as one 0.02 s step of a body of mass 1 would.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.All.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The keys held, and those pressed since the last frame.</summary>
        public static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLower());
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Application
    {
        public static bool isMobilePlatform, hasQuit;
        public static string loadedLevelName;
        internal static string nextLevel;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => nextLevel = name;

        public static void Quit()
        {
            Console.WriteLine("quit");
            hasQuit = true;
        }
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation { set => Console.WriteLine("orientation " + value); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log " + message);
    }

    /// <summary>The frame loop and the scene loads, which the host drives.</summary>
    public static class Engine
    {
        /// <summary>The host's scene builder: makes the objects of the scene of that name.</summary>
        public static Action<string> buildScene;

        public static void Load(string scene)
        {
            GameObject.All.RemoveAll(g => !g.kept);
            Application.loadedLevelName = scene;
            Application.nextLevel = null;
            buildScene(scene);
            Console.WriteLine("loaded " + scene);
        }

        /// <summary>One frame of 1/60 s: Start once, then FixedUpdate while time runs, then Update.</summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;
            var scripts = GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            if (Time.timeScale > 0) scripts.ForEach(s => s.Call("FixedUpdate"));
            scripts.ForEach(s => s.Call("Update"));
            Input.pressed.Clear();
            if (Application.nextLevel != null) Load(Application.nextLevel);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
