// Stand-in for the Unity engine: quaternion (left-handed; Euler applies Z, then X, then Y).
using System;
namespace UnityEngine {
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator == (Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator != (Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals (object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
		public override int GetHashCode () => HashCode.Combine(x, y, z, w);
		public override string ToString () => $"({Mathf.F(x, 1)}, {Mathf.F(y, 1)}, {Mathf.F(z, 1)}, {Mathf.F(w, 1)})";
		public static float Dot (Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion Inverse (Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 v = axis.normalized * MathF.Sin(angle * Mathf.Deg2Rad / 2);
			return axis.normalized == Vector3.zero ? identity : new Quaternion(v.x, v.y, v.z, MathF.Cos(angle * Mathf.Deg2Rad / 2));
		}
		public static Quaternion Euler (float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Euler (Vector3 e) => Euler(e.x, e.y, e.z);
		public Vector3 eulerAngles {
			get {
				// from the matrix of Y*X*Z: m12 = -sin(x), (m10, m11) = cos(x) * (sin z, cos z)
				float sp = 2 * (w * x - y * z), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), cp = MathF.Sqrt(m10 * m10 + m11 * m11), yaw, roll = 0;
				if (cp > 5e-4f) { yaw = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)); roll = MathF.Atan2(m10, m11); }
				else yaw = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
				return new Vector3(Deg(MathF.Atan2(sp, cp)), Deg(yaw), Deg(roll));
			}
			set { this = Euler(value); }
		}
		static float Deg (float r) { float d = Mathf.Repeat(r * Mathf.Rad2Deg, 360); return d >= 360 ? 0 : d; }
		public static float Angle (Quaternion a, Quaternion b) => MathF.Acos(MathF.Min(MathF.Abs(Dot(a, b)), 1)) * 2 * Mathf.Rad2Deg;
		public static Quaternion LookRotation (Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation (Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			if (f == Vector3.zero) return identity;
			float p = -MathF.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, y = MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			Vector3 u = Inverse(Euler(p, y, 0)) * up; // up in the frame before roll
			return Euler(p, y, MathF.Atan2(-u.x, u.y) * Mathf.Rad2Deg);
		}
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t); if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float m = 1 / MathF.Sqrt(Dot(q, q));
			return new Quaternion(q.x * m, q.y * m, q.z * m, q.w * m);
		}
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			Quaternion d = Inverse(a) * b;
			return a * AngleAxis(Angle(a, b) * Mathf.Clamp01(t), new Vector3(d.x, d.y, d.z) * Mathf.Sign(d.w));
		}
	}
}
