// Stand-in for the Unity engine's services (not on these machines): time, keyboard input, saved
// preferences, logging, screen, camera, random numbers, scene loading and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)now; }
        }

        /// <summary>
        /// The simulated clock: frames are not run in real time here.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)now; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> pressedSinceFrame = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void Press(KeyCode key)
        {
            held.Add(key);
            pressedSinceFrame.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        internal static void BeginFrame()
        {
            down = pressedSinceFrame;
            pressedSinceFrame = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            held.Clear();
            pressedSinceFrame.Clear();
            down.Clear();
        }

        /// <summary>
        /// Held, or pressed since the last frame even if already released.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key) || down.Contains(key);
        }

        /// <summary>
        /// Only on the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// "Horizontal" and "Vertical" from the arrow keys, -1, 0 or 1.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            }
            if (axisName == "Vertical")
            {
                return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            }
            // Any other axis name gives 0 here, whereas Unity throws an ArgumentException for an
            // axis that is not set up in its Input Manager.
            return 0f;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held in memory only and are lost when the process ends, whereas Unity writes
        /// them to disk.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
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
            Host.Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Host.Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Host.Write("Error: " + message);
        }

        /// <summary>
        /// Nothing is drawn here, whereas Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        static Screen()
        {
            // The window starts at a fixed 960 by 640 here, whereas Unity reports the real display
            // or window size.
            SetResolution(960, 640, false);
        }
    }

    /// <summary>
    /// An orthographic camera; Camera.main is the one tagged "MainCamera".
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (Component c in Host.SceneComponents())
                {
                    if (c is Camera && c.gameObject.tag == "MainCamera")
                    {
                        return (Camera)c;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        /// <summary>
        /// Pixels from the bottom-left corner to world units; z is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(
                centre.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                centre.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                centre.z + position.z);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0, so each run repeats the same numbers, whereas Unity
        /// seeds its generator differently at each launch.
        /// </summary>
        private static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is excluded; Range(5, 5) gives 5.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (generator.Next(0, 0x1000001) / (float)0x1000000);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }

        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>
        /// The level is loaded at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Host.pendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Host.Write("OpenURL " + url);
        }

        public static void Quit()
        {
            // The call is only logged and the program goes on, whereas Unity's Quit closes a built
            // player.
            Host.Write("Quit");
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Without a type this stub looks only for a texture, whereas Unity's untyped Load
            // returns an asset of any type.
            return Load(path, typeof(Texture2D));
        }

        /// <summary>
        /// Textures are the PNGs under Resources/ beside the build; anything else is not found.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) || !File.Exists(file))
            {
                return null;
            }
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(file));
            texture.name = Path.GetFileName(path);
            return texture;
        }
    }
}
