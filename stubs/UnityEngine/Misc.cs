// Stand-in for Unity's rendering, audio, text, time, input, logging, PlayerPrefs (in memory) and scene loading.
// Host-only: Input.mousePosition and Input.mouseDown are set by the example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true from here on; in Unity it turns false once playback ends or is
            // stopped.
            isPlaying = true;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool multiTouchEnabled;

        public static bool GetMouseButton(int button)
        {
            // Only the left button can read as held here, whereas Unity also reports buttons 1 and
            // 2.
            return button == 0 && mouseDown;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Destroys every object not kept by DontDestroyOnLoad; the level itself is not built here.
        public static void LoadLevel(string name)
        {
            Debug.Log("Loading level " + name);
            loadedLevelName = name;
            foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null && !go.keptOnLoad).ToList())
            {
                Object.Destroy(go);
            }
        }

        public static void LoadLevelAdditive(string name)
        {
            Debug.Log("Loading level " + name + " additively");
            // Nothing is loaded or destroyed here, whereas Unity adds the named scene's objects to
            // those already present.
            loadedLevelName = name;
        }
    }
}
