// Stand-in for the Unity engine: components, behaviours, scripts and their coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		GameObject owner;
		internal bool awoken, started, live;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			// Any string is stored in this stub; Unity throws a UnityException when the tag is not
			// defined in the project.
			set { owner.tag = value; }
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal void Reset (GameObject go) {
			owner = go;
			awoken = started = live = destroyed = false;
		}

		public T GetComponent<T> () where T : Component {
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T> () where T : Component {
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return owner.GetComponentsInChildren<T>();
		}

		// Called every frame for components of active objects, after Update and coroutines, before LateUpdate.
		internal virtual void Tick (float deltaTime) {
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				World.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			World.coroutines.Add(c);
			c.Advance();
			return c;
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		object wait;
		int frame;
		float due;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready {
			get {
				if (wait is WaitForSeconds) {
					return Time.time >= due;
				}
				return wait is Coroutine ? ((Coroutine)wait).done : World.frame > frame;
			}
		}

		internal void Advance () {
			if (!routine.MoveNext()) {
				done = true;
				World.coroutines.Remove(this);
				return;
			}
			wait = routine.Current;
			frame = World.frame;
			if (wait is WaitForSeconds) {
				due = Time.time + ((WaitForSeconds)wait).seconds;
			} else if (wait is IEnumerator) {
				wait = owner.StartCoroutine((IEnumerator)wait);
			}
		}
	}
}
