// Stand-in for Unity's Time, Input, Screen, Application, Debug, PlayerPrefs and Camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static double timeAsDouble => now;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here, while Unity's fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
        internal static void Reset() { now = 0; deltaTime = 0; timeScale = 1f; }
    }

    public static class Input
    {
        internal static bool down, up, nextDown, nextUp;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        // The host's touch for the next frame.
        public static void Set(Vector3 screenPoint, bool press, bool release) { mousePosition = screenPoint; nextDown = press; nextUp = release; }
        internal static void BeginFrame() { down = nextDown; up = nextUp; nextDown = nextUp = false; }
        internal static void Reset() { down = up = nextDown = nextUp = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, where Unity gives the real screen or window size.
        /// </summary>
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        // Settable only so that a test can play another device or a lost network.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    // Kept in a plain text file in the working folder, a line per key: key, type and value by tabs.
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        public static string FilePath { get => path; set { path = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 3) values[parts[0]] = parts[1] + "\t" + parts[2];
                    }
                return values;
            }
        }

        /// <summary>
        /// Each Set here writes the whole file at once, while Unity keeps changes in memory until
        /// Save or the application quits.
        /// </summary>
        static void Write(string key, string type, string value)
        {
            Values[key] = type + "\t" + value;
            Save();
        }

        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v.StartsWith("int\t") ? int.Parse(v.Substring(4)) : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.StartsWith("string\t") ? v.Substring(7) : defaultValue;
        public static void SetInt(string key, int value) => Write(key, "int", value.ToString());
        public static void SetString(string key, string value) => Write(key, "string", value);
        public static IEnumerable<string> Lines() => Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value.Split('\t')[1]);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 10f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: orthographicSize world units from the centre to the top of the screen.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera's rotation is ignored here, unlike Unity, which maps points through the
            // camera's full transform.
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
    }
}
