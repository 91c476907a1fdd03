using UnityEngine;

public class ResetScript : MonoBehaviour {
	// Use this for initialization
	void Start () {			
		// Runs whenever its scene starts. It wipes ranks 1–5 and sets HighScore 0, Coin 1000 and
		// Lives 0.
		PlayerPrefs.DeleteKey("1Rank");
		PlayerPrefs.DeleteKey("2Rank");
		PlayerPrefs.DeleteKey("3Rank");
		PlayerPrefs.DeleteKey("4Rank");
		PlayerPrefs.DeleteKey("5Rank");
		PlayerPrefs.SetInt("HighScore", 0);
		PlayerPrefs.SetInt("Coin", 1000);
		PlayerPrefs.SetInt("Lives", 0);
	}
	
	// Update is called once per frame
	void Update () {
		  
	}

}
