// Stand-in for Unity's value types, device state and services (Unity is not rebuilt here): vectors, Mathf,
// Time, Screen, Input, Application, PlayerPrefs, Resources, WWW, JsonUtility, Debug and a few components.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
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
    }

    public struct Rect
    {
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
        /// <summary>
        /// Unity's Screen.height is read-only and reports the display; here it is a settable value
        /// starting at 1920.
        /// </summary>
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            // Reads the keys Engine.Frame stored for the current frame, where Unity reads the
            // device's input.
            return keysDown.Contains(key);
        }
    }

    public static class Application
    {
        public static string productName
        {
            // A fixed name, where Unity takes it from the player settings; persistentDataPath and
            // the screenshot album folder are built on it.
            get { return "Norrazo"; }
        }

        public static string persistentDataPath
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// A device opens the browser or mail app; here the address is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>
    /// Int values kept as "key=value" lines in a file in persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static string Store
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static string[] Lines()
        {
            return File.Exists(Store) ? File.ReadAllLines(Store) : new string[0];
        }

        public static int GetInt(string key)
        {
            var line = Lines().FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
        }

        public static void SetInt(string key, int value)
        {
            File.WriteAllLines(Store, Lines().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The stand-in has no assets.
        /// </summary>
        public static Object Load(string path)
        {
            return null;
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Newtonsoft also fills public properties, where Unity's JsonUtility fills only
            // serializable fields.
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Canvas : Component
    {
        public float scaleFactor { get; set; } = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public class Material
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class WaitForEndOfFrame
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
