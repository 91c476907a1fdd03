using UnityEngine;

public class SoundManager : MonoBehaviour {
	public GameObject coinSound;
	public GameObject deadPlayer;
	/// <summary>
	/// Static so other scripts can play these without a reference. They are null until Awake, and
	/// the last instance to wake overwrites them.
	/// </summary>
	public static AudioSource coinCollection;
	public static AudioSource deadSound;
	
	// Use this for initialization
	void Awake () {
		coinCollection = coinSound.GetComponent<AudioSource>();
		deadSound=deadPlayer.GetComponent<AudioSource>();	
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {		
	}
}
