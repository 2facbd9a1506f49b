// Stand-in for the Unity player itself: the build's scenes, scene loading (UnityEngine.SceneManagement)
// and the frame loop that sends Awake, Start, Update, Invoke, OnTriggerEnter and OnDestroy to the scripts.
// Unity reads each scene from its file; here the host (example/) lays it out through Engine.layout.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly string[] Scenes = new[] { "MainMenu", "BusSelection", "LevelSelection" }
            .Concat(Enumerable.Range(1, 10).Select(n => "Level " + n)).ToArray();
        public static Action<string> layout = scene => { };
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static Scene active;
        internal static string pending;

        // Leaves the scene (OnDestroy), lays out the next one, then Awake and Start on its active scripts.
        public static void Load(string name)
        {
            int index = Array.IndexOf(Scenes, name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' is not in the build");
                return;
            }
            objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.awoken).ToList().ForEach(s => s.Send("OnDestroy"));
            objects.Clear();
            invokes.Clear();
            active = new Scene { name = name, buildIndex = index };
            Debug.Log("[scene] " + name + " loaded");
            layout(name);
            Scripts().ForEach(s => { s.awoken = true; s.Send("Awake"); });
            Scripts().ForEach(Wake);
        }

        // One frame of dt seconds: Update on the active scripts, the Invokes that are due, then a scene that a script loaded.
        public static void Frame(float dt = 1 / 30f)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var s in Scripts())
            {
                Wake(s);
                if (s.enabled) s.Send("Update");
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                i.script.Send(i.method);
            }
            if (pending != null)
            {
                string next = pending;
                pending = null;
                Load(next);
            }
        }

        public static void Trigger(GameObject target, Collider other)
        {
            if (target.activeInHierarchy) target.GetComponents<MonoBehaviour>().ToList().ForEach(s => s.Send("OnTriggerEnter", other));
        }

        static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

        static void Wake(MonoBehaviour s)
        {
            if (!s.awoken)
            {
                s.awoken = true;
                s.Send("Awake");
            }
            if (!s.started && s.enabled)
            {
                s.started = true;
                s.Send("Start");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;

        // As in Unity, the scene is loaded once the current frame is done.
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
    }
}
