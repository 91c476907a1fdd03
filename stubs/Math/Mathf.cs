// Stand-in for the Unity engine: float math helpers.
using System;
using System.Globalization;
namespace UnityEngine {
	/// <summary>
	/// Thin float helpers built on System.MathF.
	/// </summary>
	public static class Mathf {
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Abs (float f) {
			return MathF.Abs(f);
		}

		public static float Sign (float f) {
			return f >= 0 ? 1 : -1;
		}

		public static float Sin (float f) {
			return MathF.Sin(f);
		}

		public static float Cos (float f) {
			return MathF.Cos(f);
		}

		public static float Tan (float f) {
			return MathF.Tan(f);
		}

		public static float Atan (float f) {
			return MathF.Atan(f);
		}

		public static float Sqrt (float f) {
			return MathF.Sqrt(f);
		}

		public static float Min (float a, float b) {
			return a < b ? a : b;
		}

		public static float Max (float a, float b) {
			return a > b ? a : b;
		}

		public static float Clamp (float v, float min, float max) {
			if (v < min) {
				return min;
			}
			return v > max ? max : v;
		}

		public static float Clamp01 (float v) {
			return Clamp(v, 0, 1);
		}

		public static float MoveTowards (float cur, float target, float maxDelta) {
			if (Abs(target - cur) <= maxDelta) {
				return target;
			}
			return cur + Sign(target - cur) * maxDelta;
		}

		// As Unity (Mono): 7 digits, halves away from zero, no "-0.0"
		internal static string F (float f, int d) {
			if (float.IsFinite(f) && MathF.Abs(f) < 7e28f) {
				return ((decimal)f).ToString("F" + d, CultureInfo.InvariantCulture);
			}
			return f.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Unity clamps this result to the range 0 to length, but this stub does not, so rounding
		/// can yield length itself.
		/// </summary>
		public static float Repeat (float t, float length) {
			return t - MathF.Floor(t / length) * length;
		}
	}
}
