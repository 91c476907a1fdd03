// Stand-in for the Unity engine: quaternion (left-handed; Euler applies Z, then X, then Y).
using System;
namespace UnityEngine {
	/// <summary>
	/// Follows Unity's order of Euler rotations and its dot-product equality. Unity's Slerp,
	/// RotateTowards and FromToRotation are absent, and eulerAngles can only be read.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static bool operator == (Quaternion a, Quaternion b) {
			return Dot(a, b) > 0.999999f;
		}

		public static bool operator != (Quaternion a, Quaternion b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			if (!(o is Quaternion)) {
				return false;
			}
			Quaternion q = (Quaternion)o;
			return x == q.x && y == q.y && z == q.z && w == q.w;
		}

		public override int GetHashCode () {
			return HashCode.Combine(x, y, z, w);
		}

		public override string ToString () {
			return "(" + Mathf.F(x, 1) + ", " + Mathf.F(y, 1) + ", " + Mathf.F(z, 1) + ", " + Mathf.F(w, 1) + ")";
		}

		public static float Dot (Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			if (axis.normalized == Vector3.zero) {
				return identity;
			}
			Vector3 v = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
			return new Quaternion(v.x, v.y, v.z, MathF.Cos(angle * Mathf.Deg2Rad / 2));
		}

		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 e) {
			return Euler(e.x, e.y, e.z);
		}

		public Vector3 eulerAngles {
			get {
				// From the matrix of Y*X*Z: m12 = -sin(x), (m10, m11) = cos(x) * (sin z, cos z)
				float sp = 2 * (w * x - y * z);
				float m10 = 2 * (x * y + w * z);
				float m11 = 1 - 2 * (x * x + z * z);
				float cp = MathF.Sqrt(m10 * m10 + m11 * m11);
				float yaw;
				float roll = 0;
				if (cp > 5e-4f) {
					yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					roll = MathF.Atan2(m10, m11);
				} else {
					yaw = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
				}
				return new Vector3(Deg(MathF.Atan2(sp, cp)), Deg(yaw), Deg(roll));
			}
		}

		// Degrees in [0, 360)
		static float Deg (float r) {
			float d = Mathf.Repeat(r * Mathf.Rad2Deg, 360);
			return d >= 360 ? 0 : d;
		}

		public static float Angle (Quaternion a, Quaternion b) {
			return MathF.Acos(MathF.Min(MathF.Abs(Dot(a, b)), 1)) * 2 * Mathf.Rad2Deg;
		}

		public static Quaternion LookRotation (Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			// A zero forward vector gives identity here without the log message that Unity writes
			// for a zero look rotation.
			if (f == Vector3.zero) {
				return identity;
			}
			float pitch = -MathF.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg;
			float yaw = MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			// Up in the frame before roll
			Vector3 u = Inverse(Euler(pitch, yaw, 0)) * up;
			return Euler(pitch, yaw, MathF.Atan2(-u.x, u.y) * Mathf.Rad2Deg);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float m = 1 / MathF.Sqrt(Dot(q, q));
			return new Quaternion(q.x * m, q.y * m, q.z * m, q.w * m);
		}
	}
}
