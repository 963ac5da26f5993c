// Stand-in for the Unity engine: the value types, assets and small services that the game's
// scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    // Draws nothing: there is no renderer here.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioSource : Component
    {
        public bool mute, isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Mathf
    {
        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0 : Math.Clamp((value - a) / (b - a), 0, 1);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 and writable, where Unity's deltaTime is read-only and varies from frame
        /// to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    // Kept in PlayerPrefs.txt in the working directory, so that saved values last between runs.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Writes the file on every change, where Unity keeps values in memory and saves them
            // on quit or on PlayerPrefs.Save.
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
