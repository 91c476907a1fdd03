/*
 * Keeps one persistent music player with two looping AudioSources and crossfades between tracks.
 * The first instance builds both sources in Awake, and later copies destroy their object.
 * SwitchSongs moves the playing clip to the second source and starts the new clip on the first at
 * the same sample position. AudioFade then fades the two sources in opposite directions.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class AudioManager : MonoBehaviour {
	public delegate void Callback();

	private GameObject clip1;
	private GameObject clip2;

	public AudioClip[] audioClips;

	public static AudioManager instance;


	void Awake() {
		if(instance == null) {
			instance = this;

			clip1 = new GameObject ("Clip1");
			clip2 = new GameObject("Clip2");

			DontDestroyOnLoad (clip1);
			DontDestroyOnLoad (clip2);

			clip1.AddComponent<AudioSource>();
			clip2.AddComponent<AudioSource>();

			clip1.audio.volume = .50f;
			clip2.audio.volume = .50f;

			clip1.audio.loop = true;
			clip2.audio.loop = true;

			clip1.audio.playOnAwake = false;
			clip2.audio.playOnAwake = false;

			DontDestroyOnLoad (instance);
		}
		else
			DestroyImmediate(gameObject);
	}

	public void SwitchSongs(AudioClip clip, float volume = 0.5f) {
		int timeSample = clip1.audio.timeSamples;

		clip2.audio.clip = clip1.audio.clip;
		clip1.audio.clip = clip;

		clip1.audio.volume = volume;
		clip2.audio.volume = volume;

		clip2.audio.Play ();
		clip1.audio.Play ();

		clip1.audio.timeSamples = timeSample;
		clip2.audio.timeSamples = timeSample;

		StartCoroutine (AudioFade (clip1.audio, 0.0f, volume, 1.0f));
		StartCoroutine (AudioFade (clip2.audio, clip2.audio.volume, 0.0f, 1.0f));
	}


	public static IEnumerator AudioFade(AudioSource source, float from, float to, float time, Callback cb = null) {
		float sign = Mathf.Sign (to - from);
		float delta = Mathf.Abs (to - from);

		// Each step waits 0.01 s, so about time*100 steps cover the change; 0 to 0.5 over 1 s
		// gives 100 steps of 0.005. Equal from and to skip the loop.
		float step = delta / (time * 100);

		for(float i = 0; i < delta; i += step) {
			source.volume = from + sign * i;
			yield return new WaitForSeconds(.01f);
		}
		source.volume = to;

		if (cb != null) {
			cb ();
		}
		yield break;
	}
}
