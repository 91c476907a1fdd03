// Stand-in for the Unity engine: the base of every engine object, with Unity's null rules, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		/// <summary>
		/// Only the same reference counts as equal in this stub. Unity's Equals follows the same
		/// rule as ==, so a destroyed object equals null.
		/// </summary>
		public override bool Equals (object o) {
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		protected internal virtual Object Copy () {
			return (Object)MemberwiseClone();
		}

		public static void Destroy (Object obj) {
			if (obj != null && !World.toDestroy.Contains(obj)) {
				World.toDestroy.Add(obj);
			}
		}

		public static void DestroyImmediate (Object obj) {
			World.Kill(obj);
		}

		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) {
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneTree(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (object copy in map.Values) {
				if (copy is Component) {
					Remap(copy, map);
				}
			}
			World.Refresh(root);
			return (Object)map[original];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetLocal(source.transform.localPosition, source.transform.localRotation, source.transform.localScale);
			if (parent != null) {
				go.transform.Attach(parent);
			}
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					// Every field, private or not, is copied in this stub; Unity's Instantiate
					// copies only serialized fields and leaves the rest at their initial values.
					Component copy = (Component)c.Copy();
					copy.Reset(go);
					go.components.Add(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform) {
				CloneTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		// Points every reference into the copied hierarchy at its copy; arrays and lists get their own storage.
		static void Remap (object target, Dictionary<object, object> map) {
			for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(target), copy;
					if (value == null) {
						continue;
					} else if (value is Object && map.TryGetValue(value, out copy)) {
						f.SetValue(target, copy);
					} else if (value is Array) {
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							object item = array.GetValue(i);
							if (item != null && map.TryGetValue(item, out copy)) {
								array.SetValue(copy, i);
							}
						}
						f.SetValue(target, array);
					} else if (value is IList && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0])) {
						IList list = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object item in (IList)value) {
							list.Add(item != null && map.TryGetValue(item, out copy) ? copy : item);
						}
						f.SetValue(target, list);
					}
				}
			}
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in World.objects.ToArray()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (go is T) {
					found.Add(go as T);
				}
				found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T> () where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}
}
