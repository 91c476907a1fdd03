// Stand-in for the Unity engine: game objects, their components and the lookups by name and tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, asset, kept;
		/// <summary>
		/// A plain field in this stub, so any string is accepted; Unity's tag is a property that
		/// throws for tags not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this("New Game Object") {
		}

		public GameObject (string name) {
			this.name = name;
			asset = World.buildingAsset;
			AttachComponent(new Transform());
			if (!asset) {
				World.objects.Add(this);
			}
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			World.Refresh(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform) {
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(c => need.type.IsInstanceOfType(c))) {
					AddComponent(need.type);
				}
			}
			Component added = (Component)Activator.CreateInstance(type);
			// As Unity's serializer does, public arrays, lists and strings start empty rather than null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(added) != null) {
					continue;
				} else if (f.FieldType.IsArray) {
					f.SetValue(added, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				} else if (f.FieldType == typeof(string)) {
					f.SetValue(added, "");
				} else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					f.SetValue(added, Activator.CreateInstance(f.FieldType));
				}
			}
			AttachComponent(added);
			World.Refresh(this);
			return added;
		}

		void AttachComponent (Component c) {
			c.Reset(this);
			components.Add(c);
		}

		public static GameObject Find (string name) {
			// In this stub a name containing '/' is matched whole; Unity treats it as a path
			// through the hierarchy.
			return FindObjectsOfType<GameObject>().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return FindObjectsOfType<GameObject>().Where(go => go.tag == tag).ToArray();
		}
	}
}
