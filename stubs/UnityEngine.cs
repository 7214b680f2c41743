// A plain stand-in for the Unity engine, which is the game's host and is not rebuilt here: only what
// the game's scripts call, and Engine, the little a host needs to run them the way Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // No hierarchy here: the object itself is where Unity looks first.
        public T GetComponentInChildren<T>() { return GetComponent<T>(); }
    }

    public class Component
    {
        public GameObject gameObject;
        public string tag { get { return gameObject.tag; } }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
    }

    public class Collider : Component { }

    public class Animator : Behaviour { }

    // No sound device: it only counts the times it played.
    public class AudioSource : Behaviour
    {
        public int timesPlayed;
        public void Play() { timesPlayed++; }
    }

    public enum KeyCode { Escape, U }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Time { public static float timeScale = 1; }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out var value) && value is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out var value) && value is string s ? s : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    /// <summary>
    /// The engine's loop, driven by the host: a scene's objects are built by buildScene, woken, then
    /// started; each Frame runs what ended on the frame before (a video), Update on the active
    /// objects, the Invoke calls whose scaled time has come, and last the scene load asked for.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 64;
        public static string scene;
        public static Action<string> buildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static List<Action> later = new List<Action>();
        internal static string pending;
        internal static double time;

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void Load(string name)
        {
            scene = name;
            pending = null;
            objects.Clear();
            invokes.Clear();
            later.Clear();
            buildScene(name);
            foreach (var behaviour in Behaviours()) Call(behaviour, "Awake");
            foreach (var behaviour in Behaviours()) Call(behaviour, "Start");
        }

        public static void Frame()
        {
            time += frameTime * Time.timeScale;
            var ended = later;
            later = new List<Action>();
            ended.ForEach(callback => callback());
            foreach (var behaviour in Behaviours().Where(b => b.enabled && b.gameObject.activeSelf)) Call(behaviour, "Update");
            keys.Clear();
            foreach (var call in invokes.Where(call => call.at <= time).ToList())
            {
                invokes.Remove(call);
                Call(call.target, call.method);
            }
            if (pending != null) Load(pending);
        }

        public static void Wait(float seconds)
        {
            for (float waited = 0; waited < seconds; waited += frameTime) Frame();
        }

        /// <summary>The key goes down and up during the next frame.</summary>
        public static void Press(KeyCode key) { keys.Add(key); }

        public static void Trigger(GameObject target, Collider other)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, "OnTriggerEnter", other);
        }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

        // Unity calls its messages by name, private ones too.
        static void Call(MonoBehaviour target, string method, params object[] args)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var found = target.GetType().GetMethod(method, flags, null, args.Select(a => a.GetType()).ToArray(), null);
            try { found?.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component { public bool interactable = true; }

    public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
    }
}

// The scripts only import it.
namespace UnityEngine.Advertisements { }
