// Stand-in for the Unity engine: application, screen, time, input, logging, resources and the
// frame loop. Written from what the project calls; it is not Unity's code. Members marked
// "Host hook" are the host's part, which Unity itself does not offer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static string s_dataPath;

        /// <summary>Settable (host hook); the working directory + "/Assets" unless set.</summary>
        public static string dataPath
        {
            get { return s_dataPath ?? Directory.GetCurrentDirectory() + "/Assets"; }
            set { s_dataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        /// <summary>Settable (host hook); true unless set, as for a running game.</summary>
        public static bool isPlaying { get; set; } = true;

        /// <summary>
        /// Host hook: runs one frame. Sets Time.deltaTime, calls Start where due, Update on every
        /// live behaviour, then LateUpdate, then steps the coroutines; objects destroyed during the
        /// frame go at its end.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            MonoBehaviour.RunFrame(deltaTime);
            Object.DestroyPending();
            Input.EndFrame();
        }
    }

    public static class Screen
    {
        /// <summary>Settable (host hook).</summary>
        public static int width { get; set; } = 1920;

        /// <summary>Settable (host hook).</summary>
        public static int height { get; set; } = 1080;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        static readonly bool[] s_released = new bool[3];
        static readonly bool[] s_releasedThisFrame = new bool[3];

        /// <summary>Settable (host hook).</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonUp(int button)
        {
            return s_releasedThisFrame[button];
        }

        /// <summary>Host hook: the button counts as released during the next frame.</summary>
        public static void ReleaseMouseButton(int button)
        {
            s_released[button] = true;
        }

        internal static void BeginFrame()
        {
            Array.Copy(s_released, s_releasedThisFrame, 3);
            Array.Clear(s_released);
        }

        internal static void EndFrame()
        {
            Array.Clear(s_releasedThisFrame);
        }
    }

    /// <summary>Writes to the console.</summary>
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

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>
    /// Loads the placeholder dataPath + "/Resources/" + path + ".prefab": one line per object, the
    /// root first, "Root/Child: Component, Component property.property=value" (the part after the
    /// colon is optional), lines starting with # left out. Loaded prefabs are kept and are not in
    /// the scene.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path + ".prefab";
            GameObject root;
            if (s_loaded.TryGetValue(file, out root))
                return root;
            if (!File.Exists(file))
                return null;
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#'))
            {
                string[] parts = line.Split(':');
                string objectPath = parts[0].Trim();
                string[] components = parts.Length > 1 ? parts[1].Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries) : new string[0];
                int slash = objectPath.LastIndexOf('/');
                GameObject go = new GameObject(objectPath.Substring(slash + 1), false, components.Contains("RectTransform") ? new RectTransform() : new Transform());
                if (slash >= 0)
                    go.transform.SetParent(objects[objectPath.Substring(0, slash)].transform, false);
                objects[objectPath] = go;
                foreach (string component in components.Where(c => c != "RectTransform"))
                {
                    string[] words = component.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Component added = go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + words[0], true));
                    foreach (string setting in words.Skip(1))
                        Set(added, setting);
                }
                if (slash < 0)
                    root = go;
            }
            s_loaded[file] = root;
            return root;
        }

        /// <summary>Sets "material.renderQueue=3000" on the component, following the properties.</summary>
        static void Set(object target, string setting)
        {
            string[] pair = setting.Split('=');
            string[] path = pair[0].Split('.');
            for (int i = 0; i < path.Length - 1; i++)
                target = target.GetType().GetProperty(path[i]).GetValue(target);
            System.Reflection.PropertyInfo property = target.GetType().GetProperty(path[path.Length - 1]);
            property.SetValue(target, Convert.ChangeType(pair[1], property.PropertyType, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Reads a file:// URL at once; bytes is empty when the file does not exist.</summary>
    public class WWW : IDisposable
    {
        public byte[] bytes { get; private set; }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        public void Dispose()
        {
            bytes = new byte[0];
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace,
    }
}
