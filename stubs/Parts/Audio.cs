// Stand-in for the Unity engine: audio clips and sources (silent).
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public int samples, channels, frequency;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true;
		// Host-side, not Unity API: every clip PlayOneShot played, in order.
		public List<AudioClip> oneShots = new List<AudioClip>();
		double position;

		public bool isPlaying { get; private set; }

		public int timeSamples {
			get { return (int)position; }
			set { position = value; }
		}

		public void Play () {
			if (isPlaying) {
				position = 0;
			}
			isPlaying = clip != null;
		}

		public void Stop () {
			isPlaying = false;
			position = 0;
		}

		/// <summary>
		/// PlayOneShot ignores volumeScale and only records the clip in oneShots, whereas Unity
		/// plays the clip over whatever the source is already playing.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) {
			if (clip != null) {
				oneShots.Add(clip);
			}
		}

		internal override void Tick (float deltaTime) {
			if (!isPlaying) {
				return;
			}
			if (clip == null || clip.samples <= 0) {
				Stop();
				return;
			}
			position += deltaTime * clip.frequency;
			if (position >= clip.samples) {
				if (loop) {
					position %= clip.samples;
				} else {
					Stop();
				}
			}
		}
	}
}
