/*
 * On Start, takes ScoreManager's score array and writes it to this object's TextMesh as one ranked
 * line per score.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour {

	public int[] scores;
	
	private void Start () {
		scores = ScoreManager.instance.GetAllScores();
		InitScores();
	}
	
	private void InitScores () {
		string scoreString = string.Empty;
		
		int rankDisplayVal = 1;
		
		foreach (int score in scores) {
			// For scores [50, 30] this builds "1) 50\n2) 30\n".
			scoreString += rankDisplayVal + ") " + score + '\n';
			rankDisplayVal++;
		}
		
		this.GetComponent<TextMesh>().text = scoreString;
		
	}
}
