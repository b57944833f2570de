// Stand-in for the Unity engine: values, time, input, camera, saved settings and the console lines of what a person would see or hear.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        internal Vector3 euler;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    }

    public static class Random
    {
        static readonly System.Random azar = new System.Random();
        public static int Range(int min, int max) => azar.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds in this stub, unlike Unity, where deltaTime is the measured time
        /// of the last frame and changes from frame to frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time;
    }

    public class WaitForSeconds
    {
        internal float segundos;
        public WaitForSeconds(float seconds) => segundos = seconds;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run, unlike Unity, which saves PlayerPrefs
        /// to disk between sessions.
        /// </summary>
        static readonly Dictionary<string, int> valores = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => valores.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => valores[key] = value;
        public static void DeleteAll() => valores.Clear();
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool abajo, arriba;
        /// <summary>
        /// The button argument is ignored here, unlike Unity, which reports each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => abajo;
        public static bool GetMouseButtonUp(int button) => arriba;

        /// <summary>The player's part: the button goes down (true) or up (false) for the next frame.</summary>
        public static void Boton(bool pulsado)
        {
            if (pulsado) abajo = true; else arriba = true;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth, pixelHeight;
        public float aspect => (float)pixelWidth / pixelHeight;
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, (p.y / pixelHeight - 0.5f) * 2 * orthographicSize);
    }
}
