// Stand-in for the Unity engine's core (UnityEngine): objects, components, player prefs, resources,
// time, quality and the application. Nothing is drawn or heard: what a player would see is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Unlike Unity, which copies the object with its components and children, this gives a
            // new empty GameObject in the scene, named with (Clone) appended.
            return new GameObject(original.name + "(Clone)");
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene) Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity would also send OnEnable or OnDisable to the object's enabled
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        /// <summary>
        /// Unity returns only components found on active objects here; this stub also searches
        /// inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? Enumerable.Range(0, transform.childCount)
                .Select(i => transform.GetChild(i).gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: unlike Unity, moving a parent does not move its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation, localRotation;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion { public float x, y, z, w; }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // The engine's messages (Awake, Start, Update, OnTriggerEnter, ...): an exception is logged, as Unity does.
        internal void Send(string message, params object[] args)
        {
            try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class Camera : Behaviour { }

    public class Animator : Behaviour { }

    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            if (!enabled) return;
            isPlaying = true;
            Debug.Log("[sound] " + gameObject.name + " plays");
        }

        public void Stop() { isPlaying = false; }
    }

    public class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and for ints only, unlike Unity, which saves prefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    // The assets under Resources/ are blank placeholder prefabs, copied beside the game's build.
    public class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")) ? new GameObject(path, false) : null;
    }

    public class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() => level;
    }

    public class Application
    {
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManager.LoadScene(Engine.Scenes[index]);
        public static void OpenURL(string url) => Debug.Log("[url] " + url + " opened");

        public static void Quit()
        {
            Debug.Log("[app] the game quits");
            Engine.quit = true;
        }
    }

    public class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
