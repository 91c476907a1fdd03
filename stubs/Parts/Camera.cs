// Stand-in for the Unity engine: cameras, their projection and screen/viewport mapping.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		Matrix4x4? setProjection;

		public float aspect {
			get { return Screen.width * rect.width / (Screen.height * rect.height); }
		}

		// Unity's (OpenGL) perspective matrix unless one was set.
		public Matrix4x4 projectionMatrix {
			get {
				if (setProjection.HasValue) {
					return setProjection.Value;
				}
				Matrix4x4 p = new Matrix4x4();
				float f = 1 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
				float n = nearClipPlane;
				float r = farClipPlane;
				p[0, 0] = f / aspect;
				p[1, 1] = f;
				p[2, 2] = -(r + n) / (r - n);
				p[2, 3] = -2 * r * n / (r - n);
				p[3, 2] = -1;
				return p;
			}
			set { setProjection = value; }
		}

		public static Camera main {
			get {
				foreach (Camera c in allCameras) {
					if (c.tag == "MainCamera") {
						return c;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras {
			get { return System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		public Vector3 WorldToViewportPoint (Vector3 position) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Matrix4x4 p = projectionMatrix;
			float w = Clip(p, 3, l);
			return new Vector3((Clip(p, 0, l) / w + 1) / 2, (Clip(p, 1, l) / w + 1) / 2, l.z);
		}

		// Row r of P times (x, y, -z, 1)
		static float Clip (Matrix4x4 p, int r, Vector3 l) {
			return p[r, 0] * l.x + p[r, 1] * l.y - p[r, 2] * l.z + p[r, 3];
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			Matrix4x4 p = projectionMatrix;
			float nx = (position.x / Screen.width - rect.x) / rect.width * 2 - 1;
			float ny = (position.y / Screen.height - rect.y) / rect.height * 2 - 1;
			Vector3 d = new Vector3((nx + p[0, 2]) / p[0, 0], (ny + p[1, 2]) / p[1, 1], 1);
			// The ray starts at the camera's position in this stub, whereas Unity starts it on the
			// near clip plane.
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}
