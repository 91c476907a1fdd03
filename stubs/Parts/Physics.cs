// Stand-in for the Unity engine: box colliders, raycasts and layers.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Cast(ray.origin, ray.direction, maxDistance, layerMask).ToArray();
		}

		// Slab test in box space; t is world distance. Nearest first.
		static List<RaycastHit> Cast (Vector3 origin, Vector3 dir, float maxDistance, int layerMask) {
			List<RaycastHit> hits = new List<RaycastHit>();
			dir = dir.normalized;
			// Only BoxCollider objects are tested, so a MeshCollider or any other collider is
			// never hit here, whereas Unity's raycasts hit every collider type.
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || dir == Vector3.zero) {
					continue;
				}
				Transform t = box.transform;
				Vector3 o = t.InverseTransformPoint(origin);
				Vector3 d = t.InverseTransformPoint(origin + dir) - o;
				float tmin = -Mathf.Infinity;
				float tmax = Mathf.Infinity;
				float sign = 0;
				int axis = 0;
				for (int i = 0; i < 3; i++) {
					float lo = box.center[i] - Mathf.Abs(box.size[i]) / 2;
					float hi = lo + Mathf.Abs(box.size[i]);
					float a = (lo - o[i]) / d[i];
					float b = (hi - o[i]) / d[i];
					float s = -1;
					if (d[i] == 0) {
						a = o[i] < lo || o[i] > hi ? Mathf.Infinity : -Mathf.Infinity;
						b = -a;
					} else if (a > b) {
						float x = a;
						a = b;
						b = x;
						s = 1;
					}
					if (a > tmin) {
						tmin = a;
						axis = i;
						sign = s;
					}
					tmax = Mathf.Min(tmax, b);
				}
				// tmin < 0: behind, or the origin is inside (Unity does not hit from inside)
				if (tmin > tmax || tmin < 0 || tmin > maxDistance) {
					continue;
				}
				// World normal: the gradient of the face's local coordinate
				Vector3 z = t.InverseTransformPoint(Vector3.zero);
				Vector3 n = new Vector3((t.InverseTransformPoint(Vector3.right) - z)[axis], (t.InverseTransformPoint(Vector3.up) - z)[axis], (t.InverseTransformPoint(Vector3.forward) - z)[axis]);
				hits.Add(new RaycastHit { point = origin + dir * tmin, normal = n.normalized * sign, distance = tmin, collider = box });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
	}

	public static class LayerMask {
		static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// A new name takes the next free user layer (8 and up) the first time it is asked for.
		public static int NameToLayer (string layerName) {
			// This stub adds a name it does not know, whereas Unity returns -1 for any layer name
			// the project does not define.
			if (string.IsNullOrEmpty(layerName)) {
				return -1;
			}
			if (!names.Contains(layerName) && names.Count < 32) {
				names.Add(layerName);
			}
			return names.IndexOf(layerName);
		}
	}
}
