// Stand-in for Unity (not Unity's code): the player loop, scene loading, time, console and saved preferences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.XR.ARFoundation;

namespace UnityEngine
{
    // The host's handle on the stand-in: the scenes by build index, a frame, what stays out of the scene.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action[] scenes;
        internal static int loaded, pending = -1;

        public static void Start(params Action[] buildScenes)
        {
            scenes = buildScenes;
            Load(0);
            Frame();
        }

        // Prefabs (and what belongs to the world, not the scene) are not found and not played.
        public static void RemoveFromScene(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children)
                RemoveFromScene(child.gameObject);
        }

        // One frame of 0.02 s: Start, AR reports, coroutines, Update, FixedUpdate, physics; then a scene asked for, and its first frame.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Each(null);
            if (LoaderUtility.initialized)
            {
                foreach (var manager in Object.FindObjectsOfType<ARTrackedImageManager>())
                    manager.Report();
            }
            foreach (var (owner, routine) in coroutines.ToArray())
            {
                if (!(routine.Current is WaitForSeconds wait) || Time.time >= wait.until)
                    Run(() => { if (!routine.MoveNext()) coroutines.Remove((owner, routine)); });
            }
            Each("Update");
            Each("FixedUpdate");
            Physics.Step();
            if (pending >= 0)
            {
                Load(pending);
                Frame();
            }
        }

        static void Each(string method)
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (method != null)
                    Call(behaviour, method);
            }
        }

        static void Load(int index)
        {
            pending = -1;
            objects.Clear();
            coroutines.Clear();
            Physics.touching.Clear();
            loaded = index;
            scenes[index]();
            foreach (var root in objects.Where(o => o.transform.parent == null && o.active).ToArray())
                Enable(root, true);
        }

        // Awake (once) and OnEnable, or OnDisable, through an object that turns on or off with its active children.
        internal static void Enable(GameObject go, bool on)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>())
            {
                if (on && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                if (behaviour.enabled)
                    Call(behaviour, on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in go.transform.children.Where(c => c.gameObject.active).ToArray())
                Enable(child.gameObject, on);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine));
        }

        // Script methods are called by name, private ones too.
        internal static void Call(Component component, string name, params object[] args)
        {
            var key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Run(() => method.Invoke(component, args));
        }

        // An exception from a script prints like Unity's console and the frame goes on.
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    // Kept in a small file in the working folder, so progress survives a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static int GetInt(string key) => Prefs.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = null;
            File.Delete(file);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame that asked.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.loaded };
    }
}
