// Stand-in for the Unity engine: 4x4 matrix, indexed [row, col].
using System.Runtime.CompilerServices;
namespace UnityEngine {
	[InlineArray(16)] struct Floats16 { float e; }
	public struct Matrix4x4 {
		Floats16 m; // column-major, like Unity
		public float this[int r, int c] { get => m[r + c * 4]; set => m[r + c * 4] = value; }
		public static Matrix4x4 zero => new Matrix4x4();
		public static Matrix4x4 identity { get { var i = new Matrix4x4(); i[0, 0] = i[1, 1] = i[2, 2] = i[3, 3] = 1; return i; } }
		float Row (int r, Vector3 v, float w) => this[r, 0] * v.x + this[r, 1] * v.y + this[r, 2] * v.z + this[r, 3] * w;
		public Vector3 MultiplyPoint3x4 (Vector3 v) => new Vector3(Row(0, v, 1), Row(1, v, 1), Row(2, v, 1));
		public Vector3 MultiplyPoint (Vector3 v) => MultiplyPoint3x4(v) / Row(3, v, 1);
		public Vector3 MultiplyVector (Vector3 v) => new Vector3(Row(0, v, 0), Row(1, v, 0), Row(2, v, 0));
		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b) {
			var o = new Matrix4x4();
			for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) for (int k = 0; k < 4; k++) o[r, c] += a[r, k] * b[k, c];
			return o;
		}
		public Matrix4x4 inverse { get {
			// Gauss-Jordan with partial pivoting; singular gives zero, like Unity
			Matrix4x4 a = this, o = identity;
			for (int c = 0; c < 4; c++) {
				int p = c;
				for (int i = c + 1; i < 4; i++) if (Mathf.Abs(a[i, c]) > Mathf.Abs(a[p, c])) p = i;
				if (a[p, c] == 0) return zero;
				for (int j = 0; j < 4; j++) { (a[c, j], a[p, j]) = (a[p, j], a[c, j]); (o[c, j], o[p, j]) = (o[p, j], o[c, j]); }
				float d = a[c, c];
				for (int j = 0; j < 4; j++) { a[c, j] /= d; o[c, j] /= d; }
				for (int i = 0; i < 4; i++) if (i != c) {
					float f = a[i, c];
					for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; o[i, j] -= f * o[c, j]; }
				}
			}
			return o;
		} }
	}
}
