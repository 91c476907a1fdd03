// Stand-in for the Unity engine: position, rotation and scale of an object in its hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps local position, rotation and scale only; world position, rotation and lossyScale are
	/// worked out again on each read by walking up the parent chain.
	/// </summary>
	public class Transform : Component, IEnumerable {
		Vector3 localPos = Vector3.zero, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		internal void SetLocal (Vector3 position, Quaternion rotation, Vector3 scale) {
			localPos = position;
			localRot = rotation;
			localScl = scale;
		}

		internal void Attach (Transform newParent) {
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		// Setting the parent keeps the world pose, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				World.Refresh(gameObject);
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException in this stub,
		/// whereas Unity throws a UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild (int index) {
			return children[index];
		}

		/// <summary>
		/// Enumerates a copy of the child list taken at the start, so reparenting or destroying
		/// children inside a foreach visits every child here, unlike Unity, where changing the
		/// children during the loop can skip some of them.
		/// </summary>
		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			if (parentTransform != null) {
				point = parentTransform.InverseTransformPoint(point);
			}
			Vector3 local = Quaternion.Inverse(localRot) * (point - localPos);
			return new Vector3(local.x / localScl.x, local.y / localScl.y, local.z / localScl.z);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
