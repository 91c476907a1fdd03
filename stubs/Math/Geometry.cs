// Stand-in for the Unity engine: Rect, Color, Bounds, Ray and Random.
namespace UnityEngine {
	/// <summary>
	/// Holds small engine value types and random numbers. Unlike Unity, Color has no == operator
	/// and no ToString override, so it prints its type name rather than RGBA values. Random has no
	/// InitState and draws from an unseeded System.Random.
	/// </summary>
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator == (Rect a, Rect b) {
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator != (Rect a, Rect b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return o is Rect && (Rect)o == this;
		}

		public override int GetHashCode () {
			return System.HashCode.Combine(x, y, width, height);
		}

		public override string ToString () {
			return "(x:" + Mathf.F(x, 2) + ", y:" + Mathf.F(y, 2) + ", width:" + Mathf.F(width, 2) + ", height:" + Mathf.F(height, 2) + ")";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this(r, g, b, 1) {
		}

		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static Color white { get { return new Color(1, 1, 1); } }

		public static Color magenta { get { return new Color(1, 0, 1); } }

		public override bool Equals (object o) {
			if (!(o is Color)) {
				return false;
			}
			Color c = (Color)o;
			return r == c.r && g == c.g && b == c.b && a == c.a;
		}

		public override int GetHashCode () {
			return System.HashCode.Combine(r, g, b, a);
		}
	}

	public struct Bounds {
		public Vector3 center, extents;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 size { get { return extents * 2; } }

		public Vector3 min { get { return center - extents; } }

		public Vector3 max { get { return center + extents; } }

		public void Encapsulate (Vector3 p) {
			Vector3 lo = min;
			Vector3 hi = max;
			for (int i = 0; i < 3; i++) {
				lo[i] = Mathf.Min(lo[i], p[i]);
				hi[i] = Mathf.Max(hi[i], p[i]);
			}
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public static class Random {
		internal static System.Random rng = new System.Random();

		// 0..1, both included
		public static float value { get { return rng.Next(16777217) / 16777216f; } }

		public static int Range (int min, int max) {
			if (max <= min) {
				return min;
			}
			return rng.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}
	}
}
