// Stand-in for the Unity engine's core types (Time, Application, Debug, Random, Mathf, Vector3,
// Color, Input, PlayerPrefs, Resources) and its assets and components (Sprite, AudioClip,
// AudioSource, Animator, SpriteRenderer): plain C#, no rendering, no audio device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static int targetFrameRate;
        public static event LogCallback logMessageReceivedThreaded;

        internal static void Send(string message, LogType type)
        {
            var handler = logMessageReceivedThreaded;
            if (handler != null) handler(message, Environment.StackTrace, type);
        }

        internal static void ClearCallbacks()
        {
            logMessageReceivedThreaded = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Application.Send(message == null ? "Null" : message.ToString(), LogType.Log);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
            Application.Send(message == null ? "Null" : message.ToString(), LogType.Error);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    [Serializable]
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

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get
            {
                float m = magnitude;
                return m > 1e-5f ? this * (1f / m) : new Vector3();
            }
        }

        public void Normalize()
        {
            this = normalized;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.keysUp.Contains(key);
        }
    }

    /// <summary>Kept in a JSON file, read at first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.json";
        static Dictionary<string, object> values;

        public static string Path
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && (value is long || value is int) ? Convert.ToInt32(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Only this call writes the file. Unity also writes its prefs when the application quits,
        /// which this stub never does, so values set without a Save are lost when the process ends.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(Values));
        }
    }

    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        /// <summary>Host call: puts an asset under a Resources path, as the project's folders would.</summary>
        public static void Register(string path, Object asset)
        {
            assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key == path).Select(a => a.Value).OfType<T>()
                .OrderBy(a => a.name, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Does nothing in this stub. Unity unloads assets that nothing references and returns an
        /// AsyncOperation, but here registered assets stay until Resources.Clear runs.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }

    /// <summary>A blank placeholder for art: a name and nothing to draw.</summary>
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank sound placeholder: a name and a length in seconds.</summary>
    public sealed class AudioClip : Object
    {
        readonly float clipLength;

        public AudioClip(string name, float length)
        {
            this.name = name;
            clipLength = length;
        }

        public float length { get { return clipLength; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        bool playing;

        /// <summary>
        /// No playback time passes in this stub. After Play, this stays true until Stop is called
        /// or the object leaves the hierarchy. In Unity, a clip that is not looping ends on its own
        /// and isPlaying then turns false.
        /// </summary>
        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>No clip exists, so every state has length 0; Play keeps the state's name.</summary>
    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
