// Stand-in for the Unity engine: 2D vector.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => System.MathF.Sqrt(x * x + y * y);
		public override string ToString () => $"({Mathf.F(x, 1)}, {Mathf.F(y, 1)})";
	}
}
