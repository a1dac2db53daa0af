// Stand-in for the engine's services (UnityEngine): camera, resources, saved prefs, the log, and
// the device calls, which only log here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float fieldOfView = 60f;

        public float nearClipPlane = 0.3f;

        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                var go = Scene.Live().FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go?.GetComponent<Camera>();
            }
        }

        // An orthographic camera looking along +z; screen.z is the distance in front of it.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            var halfHeight = orthographicSize;
            var halfWidth = halfHeight * Screen.width / Screen.height;
            var p = transform.position;
            return new Vector3(
                p.x + (screen.x / Screen.width * 2f - 1f) * halfWidth,
                p.y + (screen.y / Screen.height * 2f - 1f) * halfHeight,
                p.z + screen.z);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Reads <output>/Resources/<path>.json (or .txt): a TextAsset gets the text, a
        // ScriptableObject its public fields.
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                var file = new[] { ".json", ".txt" }
                    .Select(ext => Path.Combine(AppContext.BaseDirectory, "Resources", path + ext))
                    .FirstOrDefault(File.Exists);
                if (file == null)
                {
                    return null;
                }
                var text = File.ReadAllText(file);
                asset = typeof(T) == typeof(TextAsset)
                    ? new TextAsset { text = text }
                    : (Object)JsonSerializer.Deserialize(text, typeof(T), new JsonSerializerOptions { IncludeFields = true });
                asset.name = path;
                loaded[path] = asset;
            }
            return asset as T;
        }

        /// <summary>Every object of that type, inactive ones and prefabs too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Scene.objects.Where(go => !go.destroyed).SelectMany(go => go.components).OfType<T>()
                .Concat(loaded.Values.OfType<T>()).ToArray();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate()");
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log(className + "." + methodName + "()");
        }
    }
}
