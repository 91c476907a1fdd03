using UnityEngine;
 
public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;
	
	// Number of items in the high score table. Must be at least 1.
	public int scoreboardSize = 10;
	
	private int[] scores;
	
	
	// Use this for initialization
	private void Awake() {
		// The first instance wins and survives scene loads. Later copies destroy their whole
		// GameObject.
		if (instance == null)
		{
			instance = this;
			scores = new int[scoreboardSize];
			for (int i = 0; i < scoreboardSize; i++)
			{
				// Missing keys read as 0, so a fresh table is all zeros.
				scores[i] = PlayerPrefs.GetInt("Score"+i);
			}
			
			DontDestroyOnLoad(instance);
		} else {
			DestroyImmediate(this.gameObject);
		}
	}

	
	// This method shifts down elements of the highScore list to insert a
	// new high score at the right index.
	public void InsertScore(int score)
	{	
		// The table is kept highest first. A score must strictly beat an entry, so ties go below
		// the existing one. Shifting drops the lowest, and a score not above the last entry is
		// discarded.
		for (int i = 0; i < scoreboardSize; i++)
		{
			// Shift old values down in the list.
			if (score > scores[i])
			{
				for (int j = scoreboardSize-2; j >= i; j--)
					scores[j+1] = scores[j];
				
				
				scores[i] = score;
				break;
			}
		}
		
		SaveAllScores();
	}
	
	/// <summary>
	/// Returns the live array, so a caller's changes alter the table.
	/// </summary>
	public int[] GetAllScores () {
		return scores;
	}

	// Saves a single score at the given index.
	public void SaveScore (int index, int score)
	{
		PlayerPrefs.SetInt("Score" + index, score);

	}
		
	// If you want to load a high score, use this.
	public int GetScore (int index)
	{
		return PlayerPrefs.GetInt("Score"+index);
	}
	
	// If you want to save the whole list.
	public void SaveAllScores ()
	{
		for (int i = 0; i < scores.Length && i < scoreboardSize; i++)
		{
			SaveScore(i, scores[i]);
		}
	}
}
