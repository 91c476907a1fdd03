// Stand-in for the Particle Playground asset: only whether the system emits.
using UnityEngine;

namespace ParticlePlayground {
	public class PlaygroundParticlesC : MonoBehaviour {
		public bool emit;

		public void Emit (bool setEmission) {
			emit = setEmission;
		}
	}
}
