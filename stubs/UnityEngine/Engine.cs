// Stand-in for the Unity engine, which no registry serves: its frame loop, input, time, random
// numbers, log, resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own: what the engine does by itself, done here by the host.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Runs one frame: Start where due, then Update on every active component, then the
        /// frame's input is cleared.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            var live = Behaviour.all.Where(part => part.on).ToList();
            foreach (var part in live)
                if (part.on && !part.started)
                {
                    part.started = true;
                    part.Call("Start");
                }
            foreach (var part in live)
                if (part.on)
                    part.Call("Update");
            Input.down = Input.up = false;
        }

        /// <summary>
        /// The mouse button goes down in the next frame.
        /// </summary>
        public static void Press()
        {
            Input.down = true;
        }

        /// <summary>
        /// The mouse button goes up in the next frame.
        /// </summary>
        public static void Release()
        {
            Input.up = true;
        }

        /// <summary>
        /// Unloads the scene: its components get no more frames.
        /// </summary>
        public static void Clear()
        {
            Behaviour.all.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool down, up;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static int RoundToInt(float value)
        {
            return (int)Math.Round(value);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The clips are art that is not here: a blank clip named after the path.
        /// </summary>
        public static Object Load(string path)
        {
            return new AudioClip { name = path };
        }
    }

    /// <summary>
    /// Ints and strings, saved to one file in the user's local application-data folder and loaded
    /// at the first read.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PlayerPrefs.txt");

        private static Dictionary<string, object> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(part => part[0], part => part[1] == "i" ? int.Parse(part[2]) : (object)part[2])
            : new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) && value is string text ? text : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value));
        }
    }
}
