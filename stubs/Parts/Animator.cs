// Stand-in for the Unity engine: the Animator, a state machine moved by triggers and state lengths.
using System.Collections.Generic;

namespace UnityEngine {
	public struct AnimatorStateInfo {
		internal string name;
		public int nameHash;
		public float normalizedTime;

		public bool IsName (string name) {
			return this.name != null && (name == this.name || name == "Base Layer." + this.name);
		}
	}

	public class Animator : Behaviour {
		class State {
			public string name, next;
			public float length;
		}

		List<State> states = new List<State>();
		List<string[]> transitions = new List<string[]>(); // from, trigger, to
		HashSet<string> triggers = new HashSet<string>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		State current;
		float time;

		// Host-side, not Unity API: the level gives the states; the first added is the entry.
		public void AddState (string name, float length = 0, string next = null) {
			states.Add(new State { name = name, length = length, next = next });
			if (current == null) {
				current = states[0];
			}
		}

		// Host-side, not Unity API: trigger moves state from to state to.
		public void AddTransition (string from, string trigger, string to) {
			transitions.Add(new string[] { from, trigger, to });
		}

		public void SetTrigger (string name) {
			triggers.Add(name);
		}

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		// FNV-1a
		public static int StringToHash (string name) {
			uint h = 2166136261;
			foreach (char c in name) {
				h = (h ^ c) * 16777619;
			}
			return (int)h;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			AnimatorStateInfo info = new AnimatorStateInfo();
			if (current != null) {
				info.name = current.name;
				info.nameHash = StringToHash("Base Layer." + current.name);
				info.normalizedTime = current.length > 0 ? time / current.length : time;
			}
			return info;
		}

		// At most one move a frame: a set trigger (consumed), else the end of a timed state.
		internal override void Tick (float deltaTime) {
			if (current == null) {
				return;
			}
			time += deltaTime;
			foreach (string[] t in transitions) {
				if (t[0] == current.name && triggers.Remove(t[1])) {
					Move(t[2]);
					return;
				}
			}
			if (current.length > 0 && time >= current.length && current.next != null) {
				Move(current.next);
			}
		}

		void Move (string name) {
			State s = states.Find(x => x.name == name);
			if (s != null) {
				current = s;
				time = 0;
			}
		}

		// An Instantiate copy gets its own triggers and bools.
		protected internal override Object Copy () {
			Animator a = (Animator)base.Copy();
			a.triggers = new HashSet<string>(triggers);
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}
}
