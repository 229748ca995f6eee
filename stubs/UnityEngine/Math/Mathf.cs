// Plain stand-in for Unity's float maths helpers (UnityEngine.Mathf).
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI * 2f / 360f;
        public const float Rad2Deg = 1f / Deg2Rad;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }

        // Unity rounds halves to even, as Math.Round does.
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Clamp01(float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }

        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

        // Unity: equal within a millionth of the larger magnitude (or 8 * Epsilon near zero).
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(0.000001f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
        }

        // Not Unity API: a number as Unity's structs print it ("F1", "F2" ...): like Mono, the float is first taken
        // to 7 significant digits, halves are rounded away from zero, and there is no "-0.0".
        internal static string Fmt(float f, string format)
        {
            string s;
            if (Math.Abs(f) < 1e28f)
            {
                int digits = int.Parse(format.Substring(1), CultureInfo.InvariantCulture);
                s = decimal.Round((decimal)f, digits, MidpointRounding.AwayFromZero).ToString(format, CultureInfo.InvariantCulture);
            }
            else s = f.ToString(format, CultureInfo.InvariantCulture);
            return s.StartsWith("-") && s.Trim('-', '0', '.') == "" ? s.Substring(1) : s;
        }
    }
}
