using UnityEngine;
using System.Collections.Generic; //Needed for Generic Lists

public class MenuMusicPlayer : MonoBehaviour {

	// Use this for initialization

	int loadedLevel; //will store the level loaded when this object is created
	void Awake()
	{
		loadedLevel=Application.loadedLevel;
	}
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		//fades in the BGM
		StartCoroutine(AudioManager.AudioFade(audio, 0, 1, 2f));
	
	}
	
	void OnLevelWasLoaded (int level)
	{
		//fades out the BGM and then destroys itself
		if(level!=loadedLevel)
			StartCoroutine(AudioManager.AudioFade(audio, 1, 0, 1, () => Destroy(gameObject)));
	}
}
