// Stand-in for the Unity engine (UnityEngine): values, time, logging, scene loading, resources,
// saved preferences and silent audio, with only the members that the game's scripts call, and
// EngineHost, the few calls by which a host plays Unity's part. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is never returned.
        public static int Range(int min, int max) { return random.Next(min, max); }

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        // A fixed step of 0.02 s, scaled: 0 while the game is paused.
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static string requestedLevel;

        // The host opens the scene after the frame.
        public static void LoadLevel(string name) { requestedLevel = name; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        // A new object each call: the host's prefab, else Resources/<path>.* beside the binaries as
        // text, else a blank placeholder. Loaded objects are not in the scene until instantiated.
        public static Object Load(string path)
        {
            int inScene = GameObject.scene.Count;
            Object loaded;
            if (prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                loaded = build();
            }
            else
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                loaded = file != null ? new TextAsset(File.ReadAllText(file)) : new GameObject(path);
            }
            GameObject.scene.RemoveRange(inScene, GameObject.scene.Count - inScene);
            return loaded;
        }

        public static void UnloadUnusedAssets() { }
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    // Silent: there is no sound device here.
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    // The host's side, not Unity's.
    public static class EngineHost
    {
        // Start once before a component's first Update, then Update on the active ones. Returns the
        // scene that the code asked for during the frame, or null.
        public static string RunFrame()
        {
            List<MonoBehaviour> live = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                GameObject.Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b && b.gameObject.activeInHierarchy))
                GameObject.Call(behaviour, "Update");
            string level = Application.requestedLevel;
            Application.requestedLevel = null;
            return level;
        }

        // Destroys the scene's objects but those marked to survive scene loads.
        public static void UnloadScene()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.keep)
                    go.Kill();
            }
        }

        public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.prefabs[path] = build; }
    }
}
