// Stand-in for the Unity engine, written for this project: logging, time, art and attributes.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);

        public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine("Warning: " + format, args);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Named by a using alias in Pickup.cs; none of its members are called.
    /// </summary>
    public static class Random
    {
    }

    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped, whereas Unity keeps it in a tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// This is a plain field, so copies made by Instantiate share the prefab's Material,
        /// whereas reading Unity's material gives each renderer its own copy.
        /// </summary>
        public Material material;
    }
}
