/*
 * Plays audio clips by trigger name. Init builds a name-to-clip dictionary from the inspector
 * array and adds an AudioSource if none exists. PlaySound plays the named clip once through that
 * source.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundGeneratingObject : MonoBehaviour {

	[System.Serializable]	
	public struct SoundTrigger {
		public string TriggerName;
		public AudioClip clip;
	}
	
	public SoundTrigger[] SoundTriggers;
	
	private Dictionary<string, AudioClip> SoundTriggerDictionary;
	
	/// <summary>
	/// Before Init runs the dictionary is null; afterwards an unknown name throws
	/// KeyNotFoundException on get, while set adds or replaces an entry.
	/// </summary>
	public AudioClip this[string triggerName] {
		get {
			return SoundTriggerDictionary[triggerName];
		}
		
		set {
			SoundTriggerDictionary[triggerName] = value;
		}
	}
	
	void Start () {
		Init();
	}
	
	virtual protected void Init () {
		if (this.GetComponent<AudioSource>()== null) {
				this.gameObject.AddComponent<AudioSource>();
		}
				
		SoundTriggerDictionary = new Dictionary<string, AudioClip>();
			
		for (int i = 0, end = SoundTriggers.Length; i < end; i++) {
			SoundTrigger ST = SoundTriggers[i];
			// If two triggers share a name, the later one in the array wins.
			SoundTriggerDictionary[ST.TriggerName] = ST.clip;
		}
	}
	
	public void PlaySound (string name, bool optional = false) {
		
		// With optional set, an unknown name is skipped silently; otherwise the indexer throws for
		// it.
		if (optional && !SoundTriggerDictionary.ContainsKey(name)) {
			return;
		}
		
		this.audio.PlayOneShot(this[name]);
	}
}
