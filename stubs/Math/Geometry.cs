// Stand-in for the Unity engine: Rect, Color, Bounds, Ray and Random.
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;
		public static bool operator == (Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator != (Rect a, Rect b) => !(a == b);
		public override bool Equals (object o) => o is Rect r && r == this;
		public override int GetHashCode () => System.HashCode.Combine(x, y, width, height);
		public override string ToString () => $"(x:{Mathf.F(x, 2)}, y:{Mathf.F(y, 2)}, width:{Mathf.F(width, 2)}, height:{Mathf.F(height, 2)})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this(r, g, b, 1) { }
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
		public static Color cyan => new Color(0, 1, 1);
		public static Color magenta => new Color(1, 0, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static bool operator == (Color x, Color y) => new Vector3(x.r - y.r, x.g - y.g, x.b - y.b).sqrMagnitude + (x.a - y.a) * (x.a - y.a) < 9.99999944E-11f; // as Vector4
		public static bool operator != (Color x, Color y) => !(x == y);
		public override bool Equals (object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
		public override int GetHashCode () => System.HashCode.Combine(r, g, b, a);
	}

	public struct Bounds {
		public Vector3 center, extents;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public void Encapsulate (Vector3 p) {
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++) { lo[i] = Mathf.Min(lo[i], p[i]); hi[i] = Mathf.Max(hi[i], p[i]); }
			center = (lo + hi) * 0.5f; extents = (hi - lo) * 0.5f;
		}
		public void Encapsulate (Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public static class Random {
		internal static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float value => rng.Next(16777217) / 16777216f; // 0..1, both included
		public static int Range (int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range (float min, float max) => min + (max - min) * value;
	}
}
