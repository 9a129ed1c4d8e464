// Stand-in for the Unity engine, not Unity itself: the value types, components and static services
// that the game's scripts call, with only those members.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1f }; }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    /// <summary>Art is not part of this project: a sprite is a blank, named placeholder.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Keeps its parameters; the host's clip says what setting one animates.</summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        public Action<string, int> clip;

        public void SetBool(string name, bool value)
        {
            SetInteger(name, value ? 1 : 0);
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            if (clip != null)
                clip(name, value);
        }

        public bool GetBool(string name)
        {
            return GetInteger(name) != 0;
        }

        public int GetInteger(string name)
        {
            int value;
            parameters.TryGetValue(name, out value);
            return value;
        }
    }

    public class Collider : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        public static void Save()
        {
        }
    }

    public static class Application
    {
        /// <summary>The data folder, set by the host.</summary>
        public static string persistentDataPath { get; internal set; }
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception);
            Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Mathf
    {
        /// <summary>Rounds half to even.</summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Input
    {
        internal static bool tapped;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tapped;
        }
    }
}
