// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call.
using System;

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
    }

    /// <summary>
    /// A rotation kept as its Euler angles, each from 0 up to 360 degrees.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Degrees(x), Degrees(y), Degrees(z)) };
        }

        static float Degrees(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    /// <summary>
    /// A colour with channels from 0 to 1.
    /// </summary>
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

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        public static implicit operator Color32(Color c)
        {
            return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        }

        static byte Byte(float channel)
        {
            return (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
        }
    }

    /// <summary>
    /// A colour with channels from 0 to 255.
    /// </summary>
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

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return _random.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// An opaque colour with hue, saturation and value each drawn from its range.
        /// </summary>
        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Between(hueMin, hueMax) * 6f;
            float s = Between(saturationMin, saturationMax);
            float v = Between(valueMin, valueMax);
            float f = h - (int)h;
            float p = v * (1 - s);
            float q = v * (1 - s * f);
            float t = v * (1 - s * (1 - f));
            switch ((int)h % 6)
            {
                case 0: return new Color(v, t, p, 1f);
                case 1: return new Color(q, v, p, 1f);
                case 2: return new Color(p, v, t, 1f);
                case 3: return new Color(p, q, v, 1f);
                case 4: return new Color(t, p, v, 1f);
                default: return new Color(v, p, q, 1f);
            }
        }

        static float Between(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds of game time the current frame stands for; the player loop sets it.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
