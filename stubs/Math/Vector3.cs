// Stand-in for the Unity engine: 3D vector.
using System;
namespace UnityEngine {
	/// <summary>
	/// Uses the same thresholds as Unity for normalized, == and Angle. Unity's back, down and left,
	/// Normalize, Slerp, ClampMagnitude and the conversion to Vector2 are absent here.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float this[int i] {
			get {
				switch (i) {
					case 0: return x;
					case 1: return y;
					case 2: return z;
					default: throw new IndexOutOfRangeException();
				}
			}
			set {
				switch (i) {
					case 0:
						x = value;
						break;
					case 1:
						y = value;
						break;
					case 2:
						z = value;
						break;
					default: throw new IndexOutOfRangeException();
				}
			}
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return MathF.Sqrt(sqrMagnitude); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator * (float f, Vector3 a) {
			return a * f;
		}

		public static Vector3 operator / (Vector3 a, float f) {
			return new Vector3(a.x / f, a.y / f, a.z / f);
		}

		public static bool operator == (Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < 9.99999944E-11f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			if (!(o is Vector3)) {
				return false;
			}
			Vector3 v = (Vector3)o;
			return x == v.x && y == v.y && z == v.z;
		}

		public override int GetHashCode () {
			return HashCode.Combine(x, y, z);
		}

		public override string ToString () {
			return "(" + Mathf.F(x, 1) + ", " + Mathf.F(y, 1) + ", " + Mathf.F(z, 1) + ")";
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Angle (Vector3 a, Vector3 b) {
			float d = MathF.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			if (d < 1e-15f) {
				return 0;
			}
			return MathF.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
		}

		public static Vector3 Project (Vector3 v, Vector3 n) {
			float s = Dot(n, n);
			if (s < float.Epsilon) {
				return zero;
			}
			return n * (Dot(v, n) / s);
		}

		public static Vector3 ProjectOnPlane (Vector3 v, Vector3 n) {
			return v - Project(v, n);
		}

		public static Vector3 MoveTowards (Vector3 cur, Vector3 target, float maxDelta) {
			Vector3 d = target - cur;
			float m = d.magnitude;
			if (m <= maxDelta || m < float.Epsilon) {
				return target;
			}
			return cur + d / m * maxDelta;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}
	}
}
