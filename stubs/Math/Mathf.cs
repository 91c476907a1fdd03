// Stand-in for the Unity engine: float math helpers.
using System;
using System.Globalization;
namespace UnityEngine {
	public static class Mathf {
		public const float PI = MathF.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI, Infinity = float.PositiveInfinity, Epsilon = float.Epsilon;
		public static float Abs (float f) => MathF.Abs(f);
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Sin (float f) => MathF.Sin(f);
		public static float Cos (float f) => MathF.Cos(f);
		public static float Tan (float f) => MathF.Tan(f);
		public static float Asin (float f) => MathF.Asin(f);
		public static float Acos (float f) => MathF.Acos(f);
		public static float Atan (float f) => MathF.Atan(f);
		public static float Atan2 (float y, float x) => MathF.Atan2(y, x);
		public static float Sqrt (float f) => MathF.Sqrt(f);
		public static float Min (float a, float b) => a < b ? a : b;
		public static int Min (int a, int b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static int Max (int a, int b) => a > b ? a : b;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp (int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp(v, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards (float cur, float target, float maxDelta) => Abs(target - cur) <= maxDelta ? target : cur + Sign(target - cur) * maxDelta;
		public static bool Approximately (float a, float b) => Abs(b - a) < Max(1e-6f * Max(Abs(a), Abs(b)), Epsilon * 8);
		// as Unity (Mono): 7 digits, halves away from zero, no "-0.0"
		internal static string F (float f, int d) => float.IsFinite(f) && MathF.Abs(f) < 7e28f ? ((decimal)f).ToString("F" + d, CultureInfo.InvariantCulture) : f.ToString(CultureInfo.InvariantCulture);
		public static float Repeat (float t, float length) => t - MathF.Floor(t / length) * length;
	}
}
