// Stand-in for the game engine's value types and static helpers: only the members that the
// scripts in src/ call, plus what the rest of the stand-in needs.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Turns about z, then x, then y, by degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            float rx = x * MathF.PI / 360, ry = y * MathF.PI / 360, rz = z * MathF.PI / 360;
            return new Quaternion(0, MathF.Sin(ry), 0, MathF.Cos(ry)) * new Quaternion(MathF.Sin(rx), 0, 0, MathF.Cos(rx)) * new Quaternion(0, 0, MathF.Sin(rz), MathF.Cos(rz));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z, a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + w t + u x t, where t = 2 u x v and u is the vector part.
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        /// <summary>
        /// Colours compare exactly, component by component, in this stub; Unity's Color equality
        /// instead treats colours that differ by a tiny amount as equal.
        /// </summary>
        public static bool operator ==(Color lhs, Color rhs) => lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a;
        public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
        {
            float max = MathF.Max(rgbColor.r, MathF.Max(rgbColor.g, rgbColor.b)), delta = max - MathF.Min(rgbColor.r, MathF.Min(rgbColor.g, rgbColor.b));
            V = max; S = max == 0 ? 0 : delta / max; H = 0;
            if (delta == 0) { return; }
            if (max == rgbColor.r) { H = (rgbColor.g - rgbColor.b) / delta; }
            else if (max == rgbColor.g) { H = 2 + (rgbColor.b - rgbColor.r) / delta; }
            else { H = 4 + (rgbColor.r - rgbColor.g) / delta; }
            H = (H < 0 ? H + 6 : H) / 6;
        }

        public static Color HSVToRGB(float H, float S, float V)
        {
            float h = (H - MathF.Floor(H)) * 6, f = h - MathF.Floor(h);
            float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
            switch ((int)h)
            {
                case 0: return new Color(V, t, p, 1);
                case 1: return new Color(q, V, p, 1);
                case 2: return new Color(p, V, t, 1);
                case 3: return new Color(p, q, V, 1);
                case 4: return new Color(t, p, V, 1);
                default: return new Color(V, p, q, 1);
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Random
    {
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)System.Random.Shared.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }

        // Uniform on the sphere: a uniform height and a uniform angle about the vertical.
        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f), angle = Range(0, 2 * MathF.PI), r = MathF.Sqrt(1 - z * z);
                return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
            }
        }

        // A uniformly random unit quaternion.
        public static Quaternion rotation
        {
            get
            {
                float u1 = Range(0f, 1f), u2 = Range(0, 2 * MathF.PI), u3 = Range(0, 2 * MathF.PI);
                float s1 = MathF.Sqrt(1 - u1), s2 = MathF.Sqrt(u1);
                return new Quaternion(s1 * MathF.Sin(u2), s1 * MathF.Cos(u2), s2 * MathF.Sin(u3), s2 * MathF.Cos(u3));
            }
        }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax, float alphaMin, float alphaMax)
        {
            Color color = Color.HSVToRGB(Range(hueMin, hueMax), Range(saturationMin, saturationMax), Range(valueMin, valueMax));
            color.a = Range(alphaMin, alphaMax);
            return color;
        }
    }

    /// <summary>
    /// deltaTime never changes in this stub, whereas Unity's follows the real time each frame
    /// takes.
    /// </summary>
    public static class Time
    {
        // The frame loop runs at this fixed frame time.
        public static readonly float deltaTime = 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard output here, where Scene.Log can capture them; Unity writes
            // them to its own console and log instead.
            Console.WriteLine(message);
        }
    }
}
