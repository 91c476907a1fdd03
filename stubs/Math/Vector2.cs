// Stand-in for the Unity engine: 2D vector.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public override string ToString () {
			return "(" + Mathf.F(x, 1) + ", " + Mathf.F(y, 1) + ")";
		}
	}
}
