// Stand-in for the Unity engine: meshes, renderers, materials, sprites and text meshes.
namespace UnityEngine {
	public class Mesh : Object {
		// Copied on get and set (as Unity does), so copies may share them
		Vector3[] mVertices = new Vector3[0], mNormals = new Vector3[0];
		Vector2[] mUv = new Vector2[0];
		int[] mTriangles = new int[0];
		internal MeshFilter owner;
		public Bounds bounds;

		static T[] Dup<T> (T[] a) {
			return a == null ? new T[0] : (T[])a.Clone();
		}

		public Vector3[] vertices {
			get { return Dup(mVertices); }
			set { mVertices = Dup(value); }
		}

		public Vector3[] normals {
			get { return Dup(mNormals); }
			set { mNormals = Dup(value); }
		}

		public Vector2[] uv {
			get { return Dup(mUv); }
			set { mUv = Dup(value); }
		}

		// Assigning triangles recalculates the bounds, as in Unity.
		public int[] triangles {
			get { return Dup(mTriangles); }
			set {
				mTriangles = Dup(value);
				RecalculateBounds();
			}
		}

		// Area-weighted; clockwise is the front
		public void RecalculateNormals () {
			Vector3[] n = new Vector3[mVertices.Length];
			for (int i = 0; i + 2 < mTriangles.Length; i += 3) {
				int a = mTriangles[i], b = mTriangles[i + 1], c = mTriangles[i + 2];
				Vector3 f = Vector3.Cross(mVertices[b] - mVertices[a], mVertices[c] - mVertices[a]);
				n[a] += f;
				n[b] += f;
				n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) {
				n[i] = n[i].normalized;
			}
			mNormals = n;
		}

		public void RecalculateBounds () {
			bounds = new Bounds(mVertices.Length > 0 ? mVertices[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in mVertices) {
				bounds.Encapsulate(v);
			}
		}

		// Editor-side: nothing to do
		public void Optimize () {
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;

		// First read: the filter's own copy, kept as sharedMesh too.
		public Mesh mesh {
			get {
				if (sharedMesh != null && sharedMesh.owner != this) {
					sharedMesh = (Mesh)Instantiate(sharedMesh);
					sharedMesh.owner = this;
				}
				return sharedMesh;
			}
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;

		// First read: its own copy (a new one when none).
		public Material material {
			get {
				if (sharedMaterial == null) {
					sharedMaterial = new Material();
				} else if (sharedMaterial.owner != this) {
					sharedMaterial = (Material)Instantiate(sharedMaterial);
				}
				sharedMaterial.owner = this;
				return sharedMaterial;
			}
		}

		// World AABB of the 8 transformed corners of the mesh bounds.
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.sharedMesh == null) {
					return new Bounds(transform.position, Vector3.zero);
				}
				Bounds m = f.sharedMesh.bounds;
				Bounds b = new Bounds(transform.TransformPoint(m.min), Vector3.zero);
				for (int i = 1; i < 8; i++) {
					b.Encapsulate(transform.TransformPoint(m.center + Vector3.Scale(m.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				}
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Material : Object {
		public Color color = Color.white;
		public int renderQueue;
		internal Renderer owner;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
	}
}
